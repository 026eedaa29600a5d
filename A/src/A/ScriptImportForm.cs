/*
 * Runs a wizard that imports a script file into a ScriptVoxData document. The file page starts a
 * background load thread that reads the file according to its extension and turns its text, or its
 * RTF markup, into an XML tree of script lines through ParseText or ParseRtf. When the parse page
 * is shown, a second thread chooses a parser layout (auto-detected, or plain text), finds scenes,
 * characters and dialogue, and hands the characters back to the UI thread. The actor page binds
 * one ActorSetupHolder per character to a grid, where gender, age and a reassignment target can be
 * edited in cells or through a context menu. Finishing applies the reassignments to the document
 * and picks a TTS voice and a preset for each remaining character. The character and voice lists
 * passed to the constructor are shared with the caller and changed in place.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.IO;
using System.Diagnostics;
using System.Threading;
using ZalriDor.ScreenplayViewer.Import;

using Point = System.Drawing.Point;
using ZalriDor.ScreenplayViewer.MediaTrack;

namespace A{
public sealed partial class ScriptImportForm:Form{
 private string scriptText=string.Empty;
 private string rtfText=string.Empty;
 /// <summary>
 /// Root of the tree built by the last ParseText or ParseRtf call. It belongs to xmlDocument, so a
 /// later parse clears it.
 /// </summary>
 private XmlNode scriptNode;
 private ZalriDor.ScreenplayViewer.ScriptVoxData document;
 private System.Collections.Generic.List<ZalriDor.ScreenplayViewer.CharacterItem> characters;
 private System.Collections.Generic.List<ZalriDor.ScreenplayViewer.CharacterItem> parsedCharacters=new System.Collections.Generic.List<ZalriDor.ScreenplayViewer.CharacterItem>();
 private System.Collections.Generic.List<ZalriDor.ScreenplayViewer.VoiceItem> voices;
 private System.Collections.Generic.List<TtsVoice> ttsVoices;
 /// <summary>
 /// Line numbers reported by ScriptLayoutDetector. ParseScript copies them into the parser's
 /// LineNumberMatch before the parser runs.
 /// </summary>
 private System.Collections.Generic.List<int> markedLines=new System.Collections.Generic.List<int>();
 private ScriptParser parser;
 private Thread parseThread;
 private Thread loadThread;
 private string loadPath=string.Empty;
 private bool cancelled=false;
 private bool textSupplied=false;
 private bool autoDetect=true;
 private bool parseOption1=true;
 private bool parseOption2=true;
 /// <summary>
 /// Shared by ParseText, ParseRtf and ScriptLayoutDetector. Each parse calls RemoveAll on it first,
 /// so only one script tree exists at a time.
 /// </summary>
 private XmlDocument xmlDocument=new XmlDocument();
 private const string nameColumnKey="ColumnName";
 private const string genderColumnKey="ColumnGender";
 private const string ageColumnKey="ColumnAge";
 private const string reassignColumnKey="ColumnReassign";
 private System.Collections.Generic.List<ActorSetupHolder> actorSetups=new System.Collections.Generic.List<ActorSetupHolder>();
 /// <summary>
 /// Maps an RTF control word to the text that replaces it in ParseRtf. It is filled once, from an
 /// embedded resource, when the form is built.
 /// </summary>
 private Dictionary<string,string> rtfReplacements=new Dictionary<string,string>();
 protected string scriptTitle=string.Empty;
 protected string scriptAuthor=string.Empty;
 protected System.DateTime scriptDate=System.DateTime.MinValue;
 protected string scriptContact=string.Empty;
 private bool presetFormat;
 private System.Collections.Generic.List<MediaItem> mediaItems=new System.Collections.Generic.List<MediaItem>();
 private string mediaFolder=string.Empty;
 /// <summary>
 /// Uses VoiceTools.NarratorId, the same ID that RemoveCharacterLines gives to dialogue whose
 /// character is marked as not an actor.
 /// </summary>
 private ZalriDor.ScreenplayViewer.CharacterItem noneCharacter=new ZalriDor.ScreenplayViewer.CharacterItem(Messages.NONE.ToUpper(),VoiceTools.NarratorId);
 private IContainer components;
 private Wizard wizard;
 private WizardPage wizardPage1;
 private WizardPage wizardPage2;
 private WizardPage wizardPage3;
 private WizardPage wizardPage4;
 private Label headerLabel1;
 private Label headerLabel2;
 private Label headerLabel3;
 private Label headerLabel4;
 private PictureBox headerPicture1;
 private PictureBox headerPicture2;
 private PictureBox headerPicture3;
 private PictureBox headerPicture4;
 private Label descriptionLabel1;
 private Label descriptionLabel2;
 private Label descriptionLabel3;
 private Label descriptionLabel4;
 private Button browseButton;
 private TextBox fileTextBox;
 private Label fileLabel;
 private OpenFileDialog openFileDialog;
 private WizardPage wizardPage5;
 private Label headerLabel5;
 private PictureBox headerPicture5;
 private ProgressBar progressBar;
 private Label progressLabel;
 private Label statusLabel;
 private DataGridView actorGrid;
 private DataGridViewTextBoxColumn nameColumn;
 private DataGridViewComboBoxColumn genderColumn;
 private DataGridViewComboBoxColumn ageColumn;
 private DataGridViewComboBoxColumn reassignColumn;
 private Label descriptionLabel5;
 private WizardPage wizardPage6;
 private Label headerLabel6;
 private RadioButton autoDetectRadioButton;
 private GroupBox optionsGroupBox;
 private PictureBox headerPicture6;
 private Label descriptionLabel6;
 private RadioButton plainTextRadioButton;
 private CheckBox parseOption2CheckBox;
 private CheckBox parseOption1CheckBox;
 private ContextMenuStrip actorContextMenu;
 private ToolStripMenuItem reassignMenuItem;
 private ToolStripMenuItem genderMenuItem;
 private ToolStripMenuItem ageMenuItem;
 /// <summary>
 /// Keeps references to the caller's lists rather than copies. OnParseFinished and OnFinish clear
 /// and change characters, and OnParsePageShown clears voices, so the caller sees the results
 /// without any return value.
 /// </summary>
 public ScriptImportForm(ZalriDor.ScreenplayViewer.ScriptVoxData document,System.Collections.Generic.List<ZalriDor.ScreenplayViewer.CharacterItem> characters,System.Collections.Generic.List<ZalriDor.ScreenplayViewer.VoiceItem> voices,System.Collections.Generic.List<TtsVoice> ttsVoices){
 this.InitializeComponent();
 this.document=document;this.characters=characters;this.voices=voices;this.ttsVoices=ttsVoices;
 this.LoadRtfReplacements();
 }
 public string FileName{
 get{return fileTextBox.Text;}
 }
 public string ScriptText{
 get{return scriptText;}
 }
 public string RtfText{
 get{return rtfText;}
 }
 public XmlNode ScriptXml{
 get{return scriptNode;}
 }
 /// <summary>
 /// Reads the check box each time it is called, not the parseOption1 field that OnParsePageShown
 /// snapshots for the parse thread.
 /// </summary>
 public bool ParseOption1{
 get{return parseOption1CheckBox.Checked;}
 }
 public string ScriptAuthor{
 get{return scriptAuthor;}
 }
 public string ScriptTitle{
 get{return scriptTitle;}
 }
 public System.DateTime ScriptDate{
 get{return scriptDate;}
 }
 public string ScriptContact{
 get{return scriptContact;}
 }
 public System.Collections.Generic.List<MediaItem> MediaItems{
 get{return mediaItems;}
 }
 public string MediaFolder{
 get{return mediaFolder;}
 }
 /// <summary>
 /// Reads the resource as ASCII and splits it on '\n'. Each line that splits on commas into exactly
 /// two parts adds a trimmed key and value. Lines with no comma or with extra commas are skipped. A
 /// repeated key makes Dictionary.Add throw inside the constructor.
 /// </summary>
 private void LoadRtfReplacements(){
 System.Reflection.Assembly assembly=System.Reflection.Assembly.GetEntryAssembly();
 if(null!=assembly){
 // The resource name comes from StringTable. A missing entry assembly or a missing resource leaves
 // the dictionary empty, and ParseRtf then deletes control words without putting anything in their
 // place.
 System.IO.Stream stream=assembly.GetManifestResourceStream(StringTable.G(31158));
 if(stream!=null){
 int length=(int)stream.Length;
 byte[] buffer=new byte[length];
 stream.Read(buffer,0,length);
 string content=System.Text.Encoding.ASCII.GetString(buffer);
 stream.Close();
 foreach(string line in content.Split(new char[]{'\n'})){
 string[] pair=line.Split(new char[]{','});
 if(pair.Length==2){
 rtfReplacements.Add(pair[0].Trim(),pair[1].Trim());
 }
 }
 }
 }
 }
 /// <summary>
 /// Bypasses the file page: the text is trimmed and parsed here, on the calling thread, with one
 /// block per group of lines.
 /// </summary>
 public void SetScriptText(string text){
 scriptText=text;textSupplied=true;
 this.TrimLeadingBlankLines();
 scriptNode=this.ParseText(scriptText,false);
 }
 /// <summary>
 /// Gives the form its script file: the file page opens with the path filled in.
 /// </summary>
 public void SetFileName(string path){
 fileTextBox.Text=path;
 }
 /// <summary>
 /// Starts browsing in the folder of the last import, or in the Personal folder if none is stored.
 /// Next is enabled only when the chosen path exists.
 /// </summary>
 private void OnBrowseClick(object sender,System.EventArgs e){
 if(UserSettings.Default.LastImportFolder.Length>0){
 openFileDialog.InitialDirectory=UserSettings.Default.LastImportFolder;
 } else {
 openFileDialog.InitialDirectory=System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
 }
 if(DialogResult.OK==openFileDialog.ShowDialog()){
 UserSettings.Default.LastImportFolder=System.IO.Path.GetDirectoryName(openFileDialog.FileName);
 fileTextBox.Text=openFileDialog.FileName;
 if(System.IO.File.Exists(fileTextBox.Text)){
 wizard.NextEnabled=true;
 }
 }
 }
 /// <summary>
 /// Stops any earlier load, then runs LoadScriptFile on a new thread while a modal marquee dialog
 /// is shown. Cancelling the dialog sets cancelled, which ParseRtf checks between paragraphs and
 /// which OnLoadPageShown uses to send the wizard back to the file page.
 /// </summary>
 private void OnFilePageCommit(object sender,WizardCancelEventArgs e){
 try{
 if(loadThread!=null){
 cancelled=true;
 loadThread.Abort();
 loadThread.Join(250);loadThread=null;
 }
 // Reset after the old thread is stopped and before the new one starts, so the new load does not
 // see the old cancellation.
 cancelled=false;
 // Copied into a field before the thread starts, because LoadScriptFile reads the path from here.
 loadPath=fileTextBox.Text;
 ProgressDialog progressDialog=new ProgressDialog();
 loadThread=new Thread(new ThreadStart(LoadScriptFile));
 loadThread.Start();
 progressDialog.ProgressStyle=ProgressBarStyle.Marquee;
 progressDialog.MessageText=System.String.Empty;
 if(DialogResult.Cancel==progressDialog.ShowDialog(this)){
 cancelled=true;
 }
 } catch(ThreadInterruptedException){
 } catch(ThreadAbortException){
 }
 }
 /// <summary>
 /// Runs on loadThread. It chooses a reader by the lower-cased file extension, and every branch
 /// leaves scriptText and scriptNode set, or sets cancelled. It reports progress at 25 and at 100,
 /// then raises OperationCompleted with the cancelled flag.
 /// </summary>
 private void LoadScriptFile(){FileInfo file = new FileInfo(loadPath);
 string fileName=Path.GetFileName(loadPath);
 presetFormat=false;
 ScriptController.Current.RaiseProgressChanged(this,StringTable.G(26211)+file.Extension.ToLower()+StringTable.G(47283),StringTable.G(26211)+fileName,25f);
 if(file.Extension.ToLower()==StringTable.G(47294)){
 try{
 // Opening and closing a read stream first turns a lock held by another program into an
 // IOException. The catch below reports it by file name.
 file.OpenRead().Close();
 DocumentFilterReader wordReader=new DocumentFilterReader();
 wordReader.LoadDoc(fileTextBox.Text,ref scriptText);
 this.TrimLeadingBlankLines();
 scriptNode=ParseText(scriptText, false);
 } catch(System.IO.IOException){
 MessageBox.Show(System.String.Format(Messages.DOC_LOCKED_BY_APP,file.Name));
 cancelled=true;
 }
 } else if(file.Extension.ToLower()==StringTable.G(47303)){
 try{
 // Conversion for this extension needs an external executable in the application's startup folder.
 // If it is absent, a message is shown and the load is cancelled.
 string converter=System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,StringTable.G(47312));
 if(System.IO.File.Exists(converter)){
 string tempFolder=System.IO.Path.GetTempPath();
 // A Guid in the temporary file name keeps parallel or repeated conversions from colliding.
 string tempName=string.Concat(StringTable.G(47339),Guid.NewGuid(),StringTable.G(7050));
 string tempFile=Path.Combine(tempFolder,tempName);
 string arguments=string.Concat(new string[]{StringTable.G(47366),fileTextBox.Text,StringTable.G(47391),tempFile,StringTable.G(3413)});
 Process converterProcess=new Process(){StartInfo={CreateNoWindow=false,WindowStyle=ProcessWindowStyle.Hidden,FileName=converter,Arguments=arguments}};
 converterProcess.Start();
 // Waits at most 30000 ms. If the converter has not written its output file by then, the branch
 // below reports failure and cancels.
 converterProcess.WaitForExit(30000);
 converterProcess.Close();
 if(System.IO.File.Exists(tempFile)){
 TextReader reader=new StreamReader(tempFile,System.Text.Encoding.Default);
 scriptText=reader.ReadToEnd();
 reader.Close();
 if(System.IO.File.Exists(tempFile)){
 System.IO.File.Delete(tempFile);
 }
 this.TrimLeadingBlankLines();
 scriptNode=ParseText(scriptText, false);
 } else {
 MessageBox.Show(StringTable.G(47398));
 cancelled=true;
 }
 } else {
 MessageBox.Show(StringTable.G(47503));
 cancelled=true;
 }
 } catch{
 MessageBox.Show(StringTable.G(47649));
 cancelled=true;
 }
 } else if(file.Extension.ToLower()==StringTable.G(47694)){
 try{
 RichTextBox richTextBox=new RichTextBox();
 richTextBox.LoadFile(fileTextBox.Text);
 rtfText=richTextBox.Rtf;
 scriptText=richTextBox.Text;
 // Removes the spans delimited by two StringTable markers from the markup before paragraph
 // parsing.
 rtfText=VoiceTools.ReplaceSpans(rtfText,StringTable.G(47703),StringTable.G(31652),"");
 scriptNode=ParseRtf(rtfText, scriptText);
 } catch(System.IO.IOException){
 MessageBox.Show(System.String.Format(Messages.DOC_LOCKED_BY_APP,file.Name));
 cancelled=true;
 }
 } else {
 // Any other extension is read as text in the system default encoding.
 try{
 TextReader reader=new StreamReader(fileTextBox.Text,System.Text.Encoding.Default);
 scriptText=reader.ReadToEnd();
 reader.Close();
 this.TrimLeadingBlankLines();
 scriptNode=ParseText(scriptText, false);
 } catch(System.IO.IOException){
 MessageBox.Show(System.String.Format(Messages.DOC_LOCKED_BY_APP,file.Name));
 cancelled=true;
 } catch(System.UnauthorizedAccessException e){
 MessageBox.Show(e.Message);
 cancelled=true;
 }
 }
 string message=StringTable.G(47716);
 // On cancellation scriptText is emptied, so ParseScript's plain-text path does not re-parse
 // partial text.
 if(cancelled){
 scriptText=string.Empty;
 message=StringTable.G(47749);
 }
 ScriptController.Current.RaiseProgressChanged(this,StringTable.G(26211)+file.Extension.ToLower()+StringTable.G(47283),message,100f);
 ScriptController.Current.RaiseOperationCompleted(this,cancelled);
 }
 /// <summary>
 /// ReadSecondIndent, ReadSpacing, ReadBreakCount and ReadIndent share one method. Each searches
 /// backward from end for the last occurrence of its StringTable tag, then reads the run of digits
 /// that starts three characters after the tag's position and stops at the first non-digit or at
 /// end. For example, a tag at index 10 followed by "720 " at indexes 13 to 16 gives 720. If the
 /// tag is absent or no digits follow, the default is returned, and that includes a '-' sign, which
 /// stops the digit run at once.
 /// </summary>
 private int ReadSecondIndent(string rtf,int end,int defaultValue){
 int result=defaultValue;
 int tagIndex=rtf.LastIndexOf(StringTable.G(31771),end);
 if(-1!=tagIndex){
 int numberStart=tagIndex+3;
 int numberEnd=numberStart;
 bool isDigit=true;
 while(isDigit && numberEnd<end){
 if(!char.IsNumber(rtf[numberEnd])){
 isDigit=false;
 }
 if(isDigit){
 numberEnd++;
 }
 }
 string number=rtf.Substring(numberStart,numberEnd-numberStart);
 if(number.Length>0){
 result=int.Parse(number);
 }
 }
 return result;
 }
 /// <summary>
 /// Works like ReadSecondIndent but with its own tag. The caller's default is returned when nothing
 /// is found.
 /// </summary>
 private int ReadSpacing(string rtf,int end,int defaultValue){int result = defaultValue;
 int tagIndex=rtf.LastIndexOf(StringTable.G(31757),end);
 if(-1!=tagIndex){
 int numberStart=tagIndex+3;
 int numberEnd=numberStart;
 bool isDigit=true;
 while(isDigit && numberEnd<end){
 if(!char.IsNumber(rtf[numberEnd])){
 isDigit=false;
 }
 if(isDigit){
 numberEnd++;
 }
 }
 string number=rtf.Substring(numberStart,numberEnd-numberStart);
 if(number.Length>0){
 result=int.Parse(number);
 }
 }
 return result;
 }
 /// <summary>
 /// Works like ReadSecondIndent but with its own tag, and with a fixed default of 0.
 /// </summary>
 private int ReadBreakCount(string rtf,int end){
 int result=0;
 int tagIndex=rtf.LastIndexOf(StringTable.G(47780),end);
 if(-1!=tagIndex){
 int numberStart=tagIndex+3;
 int numberEnd=numberStart;
 bool isDigit=true;
 while(isDigit && numberEnd<end){
 if(!char.IsNumber(rtf[numberEnd])){
 isDigit=false;
 }
 if(isDigit){
 numberEnd++;
 }
 }
 string number=rtf.Substring(numberStart,numberEnd-numberStart);
 if(number.Length>0){
 result=int.Parse(number);
 }
 }
 return result;
 }
 /// <summary>
 /// Works like ReadSecondIndent but with its own tag.
 /// </summary>
 private int ReadIndent(string rtf,int end,int defaultValue){int result = defaultValue;
 int tagIndex=rtf.LastIndexOf(StringTable.G(31764),end);
 if(-1!=tagIndex){
 int numberStart=tagIndex+3;
 int numberEnd=numberStart;
 bool isDigit=true;
 while(isDigit && numberEnd<end){
 if(!char.IsNumber(rtf[numberEnd])){
 isDigit=false;
 }
 if(isDigit){
 numberEnd++;
 }
 }
 string number=rtf.Substring(numberStart,numberEnd-numberStart);
 if(number.Length>0){
 result=int.Parse(number);
 }
 }
 return result;
 }
 /// <summary>
 /// Walks the markup paragraph by paragraph, from the first occurrence of a StringTable start
 /// marker up to each paragraph mark. It strips control words, which updates indent, second indent,
 /// spacing and break state, and it counts how many plain-text characters remain. It then cuts that
 /// many characters from text at textPosition and appends them as one script line. Format values
 /// carry over from one paragraph to the next, beginning at 288, 720 and 0.
 /// </summary>
 private XmlNode ParseRtf(string rtf,string text){
 xmlDocument.RemoveAll();
 XmlNode root=xmlDocument.CreateElement(StringTable.G(47787));xmlDocument.AppendChild(root);
 int start=rtf.IndexOf(StringTable.G(47804));string paragraphMark=StringTable.G(31900);
 int end=rtf.IndexOf(paragraphMark);
 int indent=288;
 int lastIndent=288;
 int secondIndent=720;
 int lastSecondIndent=720;
 int breakCount=0;
 int spacing=0;
 int lastSpacing=0;
 int textPosition=0;
 while(end!=-1){
 if(cancelled){
 break;
 }
 // A fresh copy of one paragraph's markup. Characters that are left after stripping count as text.
 string segment=rtf.Substring(start,end-start);
 int textLength=0;
 bool hasBreak=false;
 // Each paragraph starts from the previous paragraph's values, so a value set once stays in force
 // until a later control word changes it.
 indent=lastIndent;
 secondIndent=lastSecondIndent;
 spacing=lastSpacing;
 int controlIndex=segment.IndexOf(StringTable.G(25462));
 while(-1!=controlIndex){
 // Plain text in front of a control marker is counted and dropped, so the marker is always at
 // index 0 from here on.
 if(controlIndex>0){
 segment=segment.Remove(0,controlIndex);textLength+=controlIndex;controlIndex=0;
 }
 if(controlIndex+1<segment.Length){
 char nextChar=segment[controlIndex+1];
 if(char.IsLetter(nextChar)){
 // A control word ends at the next marker or at the next StringTable delimiter, whichever comes
 // first. When it ends at the delimiter, that one character is removed along with the word.
 int wordEnd=segment.Length;
 int nextControl=segment.IndexOf(StringTable.G(25462),1);
 int nextSpace=segment.IndexOf(StringTable.G(2178),1);
 bool endsWithSpace=false;
 if(-1!=nextControl && nextControl<wordEnd){
 wordEnd=nextControl;
 }
 if(-1!=nextSpace && nextSpace<wordEnd){
 wordEnd=nextSpace;endsWithSpace=true;
 }
 string controlWord=segment.Substring(0,wordEnd);
 string replacement=string.Empty;
 if(rtfReplacements.ContainsKey(controlWord)){
 replacement=rtfReplacements[controlWord];
 }
 // These reads use the whole remaining segment and take the last occurrence of the tag in it,
 // which need not be the word matched here.
 if(controlWord.StartsWith(StringTable.G(31764))){
 indent=this.ReadIndent(segment,segment.Length-1,0);
 }
 if(controlWord.StartsWith(StringTable.G(31771))){
 secondIndent=this.ReadSecondIndent(segment,segment.Length-1,0);
 }
 if(controlWord.StartsWith(StringTable.G(31757))){
 spacing=this.ReadSpacing(segment,segment.Length-1,0);
 }
 if(controlWord.StartsWith(StringTable.G(47780))){
 hasBreak=true;breakCount=this.ReadBreakCount(segment,segment.Length-1);
 }
 // The removed word is replaced by its rtfReplacements entry, if it has one. The replacement stays
 // in the segment and so counts toward textLength.
 int removeLength=wordEnd;
 if(endsWithSpace){
 removeLength++;
 }
 segment=segment.Remove(0,removeLength);
 if(replacement.Length>0){
 segment=segment.Insert(0,replacement);
 }
 } else if('\''==nextChar){
 // A marker followed by an apostrophe is treated as four characters and replaced by the
 // StringTable substitute, so it counts as one substitute in textLength.
 segment=segment.Remove(0,4);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31934))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31939))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31944))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(23732))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31949))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31954))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(31959))){
 segment=segment.Remove(0,2);segment=segment.Insert(0,StringTable.G(23097));
 } else if(segment.StartsWith(StringTable.G(25462))){
 // The segment always starts with the marker here, so this last branch catches every other
 // character that follows it and removes only the marker itself.
 segment=segment.Remove(0,1);segment=segment.Insert(0,StringTable.G(23097));
 }
 }
 controlIndex=segment.IndexOf(StringTable.G(25462));
 }
 // textLength now equals the unmarked text plus any replacements, which is the number of
 // characters this paragraph takes up in text.
 textLength+=segment.Length;
 // A paragraph carrying the break tag gets an empty line before it, except when it is the first
 // line. A changed indent clears the break count. Otherwise a count left over from an earlier
 // paragraph adds an empty line before each later paragraph that has the same indent.
 if(hasBreak){
 if(root.ChildNodes.Count>0){
 VoiceTools.AppendScriptLine(xmlDocument,root,"",indent,secondIndent,0,spacing,true);
 }
 } else if(lastIndent!=indent){
 breakCount=0;
 } else if(breakCount>0){
 VoiceTools.AppendScriptLine(xmlDocument,root,"",indent,secondIndent,0,spacing,true);
 }
 // The next paragraph starts after the whole paragraph mark. Finding no further mark ends the loop
 // once this paragraph has been appended.
 start=end+paragraphMark.Length;end=rtf.IndexOf(paragraphMark,start);string paragraph=text.Substring(textPosition,textLength);
 VoiceTools.AppendScriptLine(xmlDocument,root,paragraph,indent,secondIndent,0,spacing,true);
 // One extra character is skipped in text for each paragraph boundary.
 textPosition+=textLength+1;lastSecondIndent=secondIndent;lastIndent=indent;lastSpacing=spacing;
 }
 return root;
 }
 /// <summary>
 /// Splits text at the StringTable separator and groups consecutive lines into blocks. Each block
 /// is appended with the indent of the line that opened it. A block is flushed when the case of the
 /// line differs from the block's case, when the previous line has between 1 and 29 characters,
 /// when the indent changes on a non-blank line, or around blank lines. With splitEveryLine set,
 /// every line after the first is flushed on its own.
 /// </summary>
 private XmlNode ParseText(string text,bool splitEveryLine){
 xmlDocument.RemoveAll();XmlNode root = xmlDocument.CreateElement(StringTable.G(47787));xmlDocument.AppendChild(root);
 string block=string.Empty;
 int start=0;
 int previousIndent=-1;
 int blockIndent=-1;
 int blockWidth=-1;
 int blockLevel=0;
 int blockSpacing=0;
 int end=text.IndexOf(StringTable.G(2268));
 bool done=false;
 string previousLine=string.Empty;
 // The loop also runs when no separator is left but start is short of the last character, so a
 // final line without a separator is still read.
 while(!(done) && (-1!=end || start<text.Length-1)){
 if(end==-1){
 end=text.Length;
 }
 string line=text.Substring(start,end-start);
 int lineLength=line.Length;
 int trimmedStartLength=line.TrimStart(new char[0]).Length;
 // Each tab among the leading whitespace counts as eight columns. For "\t\tX", leading is 2 and
 // Split gives 3 parts, so tabCount is 2 and leading becomes 2*8-2+2 = 16.
 int leading=lineLength-trimmedStartLength;string[] tabParts = text.Substring(start,leading).Split(new char[]{'\t'});
 if(tabParts.Length>1){
 int tabCount=tabParts.Length-1;leading=tabCount*8-tabCount+leading;
 }string trimmed=line.Trim();
 int trimmedLength=trimmed.Length;
 int indent=leading;
 if(trimmedLength==0){
 indent=0;
 }string blockText=VoiceTools.ReplaceSpans(block,StringTable.G(2211),StringTable.G(3118),"");
 // Upper case is tested after spans are removed from the block. An empty block counts as upper
 // case, so a first line containing lower-case letters flushes an empty block at once.
 string blockUpper=blockText.ToUpper();
 string lineUpper=trimmed.ToUpper();
 bool blockIsUpper=false;
 if(blockText==blockUpper){
 blockIsUpper=true;
 }
 bool lineIsUpper=false;
 if(trimmed==lineUpper){
 lineIsUpper=true;
 }
 // The "short previous line" test flushes after any line of 1 to 29 characters, whatever its case
 // or indent.
 if(blockIsUpper && !lineIsUpper || !blockIsUpper && lineIsUpper || previousLine.Length>0 && previousLine.Length<30){
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 blockIndent=indent;
 blockWidth=-1;
 block=string.Empty;
 } else if(splitEveryLine && start!=0 || previousIndent!=indent && previousIndent>=0 && trimmedLength>0){
 // previousIndent is -1 only on the first line, so an indent change can flush only from the second
 // line on.
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 blockIndent=indent;
 blockWidth=-1;
 block=string.Empty;
 } else if(previousLine.Length==0 && trimmedLength>0){
 // A blank line always gets indent 0, so previousIndent is 0 whenever the previous line was blank,
 // except on the first line. The flush is therefore skipped only there.
 if(previousIndent==0){
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 }
 blockIndent=indent;
 blockWidth=-1;
 block=string.Empty;
 } else if(previousLine.Length>0 && trimmedLength==0){
 // A blank line after text closes the block. The blank starts a new block with indent 0.
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 blockIndent=indent;
 blockWidth=-1;
 block=string.Empty;
 } else if(indent<=0 && previousIndent==0 && trimmedLength==0 && previousLine.Length==0){
 // Consecutive blank lines each flush a block, even an empty one.
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 blockWidth=-1;
 blockIndent=indent;
 block=string.Empty;
 } else if(previousIndent>=0){
 // A continuation line joins the block with the separator between the lines.
 if(block.Length>0){
 block+=StringTable.G(2268);
 }
 }
 // The width is 75 for every block that has received a line. -1 only reaches AppendScriptLine on a flush that
 // happens before any line was added.
 blockWidth=75;block+=trimmed;
 previousLine=trimmed;
 previousIndent=indent;
 // The last line also flushes whatever block is still open.
 if(end<text.Length-1){
 start=end+1;
 end=text.IndexOf(StringTable.G(2268),start);
 } else {
 VoiceTools.AppendScriptLine(xmlDocument,root,block,blockIndent,blockWidth,blockLevel,blockSpacing,false);
 done=true;
 }
 }
 return root;
 }
 /// <summary>
 /// Removes every occurrence of one StringTable string, appends the separator, and drops leading
 /// lines that trim to nothing. TrimEnd with an empty array then removes trailing whitespace.
 /// </summary>
 private void TrimLeadingBlankLines(){
 scriptText=scriptText.Replace(StringTable.G(7059),string.Empty);scriptText+=StringTable.G(2268);
 int lineEnd=scriptText.IndexOf(StringTable.G(2268));
 bool blank=true;
 // Each leading line is tested together with its separator, and the loop stops at the first line
 // that has visible text.
 while(!(-1==lineEnd) && blank){
 if(scriptText.Substring(0,lineEnd+1).Trim().Length>0){
 blank=false;
 } else {
 scriptText=scriptText.Substring(lineEnd+1);
 lineEnd=scriptText.IndexOf(StringTable.G(2268));
 }
 }
 scriptText=scriptText.TrimEnd(new char[0]);
 }
 /// <summary>
 /// Next stays disabled until the typed path names an existing file.
 /// </summary>
 private void OnFileTextChanged(object sender,System.EventArgs e){
 wizard.NextEnabled=false;
 if(System.IO.File.Exists(fileTextBox.Text)){
 wizard.NextEnabled=true;
 }
 }
 /// <summary>
 /// Disables navigation and restarts parsing on a new thread. OnParseFinished enables Next again
 /// once the parse is done.
 /// </summary>
 private void OnParsePageShown(object sender,System.EventArgs e){
 wizard.NextEnabled=false;
 wizard.BackEnabled=false;
 voices.Clear();
 // The control states are copied into fields on the UI thread, because ParseScript runs on another
 // thread and reads only the fields.
 autoDetect=autoDetectRadioButton.Checked;parseOption1=parseOption1CheckBox.Checked;parseOption2=parseOption2CheckBox.Checked;
 parsedCharacters.Clear();
 // Parsing works on a copy of the current characters. The shared list is replaced only when
 // parsing finishes.
 parsedCharacters.AddRange(characters);
 // An earlier parse thread is interrupted and given up to 250 ms to end. ParseScript catches
 // ThreadInterruptedException and exits quietly.
 if(parseThread!=null){
 parseThread.Interrupt();
 parseThread.Join(250);
 parseThread=null;
 }
 parseThread=new Thread(new ThreadStart(ParseScript));
 parseThread.Start();
 }
 /// <summary>
 /// Runs on parseThread. It chooses a parser by layout, runs the parser's steps in a fixed order,
 /// removes orphaned characters, copies the script metadata, then signals completion through
 /// OnParseFinished.
 /// </summary>
 private void ParseScript(){
 try{
 ScriptLayout format=ScriptLayout.O;
 int firstLine=0;
 if(presetFormat){
 format=ScriptLayout.W;
 }
 // Auto-detection runs only while the layout is still O. With the plain-text radio button chosen,
 // layout O leads to PlainTextParser.
 if(ScriptLayout.O==format){
 if(autoDetect){
 ScriptLayoutDetector detector=new ScriptLayoutDetector(xmlDocument);
 format=detector.Detect(scriptNode);
 firstLine=detector.FirstLine;
 markedLines=detector.MarkedLines;
 }
 }
 parser=null;
 switch(format){
 case ScriptLayout.G:
 parser=new IndentedCueParser(scriptNode,parseOption1,parseOption2);break;
 case ScriptLayout.Z:
 parser=new CapitalCueParser(scriptNode,parseOption1,parseOption2);break;
 case ScriptLayout.U:
 parser=new ColonCueParser(scriptNode,parseOption1,parseOption2);break;
 case ScriptLayout.S:
 parser=new PeriodCueParser(scriptNode,parseOption1,parseOption2);break;
 case ScriptLayout.O:
 // For plain text the script is re-parsed with splitEveryLine set, one block per line. This
 // replaces the tree in xmlDocument before the parser sees it.
 if(scriptText.Length>0){
 scriptNode=ParseText(scriptText, true);
 }
 parser=new PlainTextParser(scriptNode,parseOption1,parseOption2);break;
 }
 // The detector's first line goes to the parser's Actors property, and its marked lines go to
 // LineNumberMatch. Both stay 0 or empty when detection is skipped.
 parser.Actors=firstLine;
 parser.LineNumberMatch.AddRange(markedLines);
 parser.FindSceneHeaders();
 parser.CreateSceneAndHeaderList();
 parser.IdentifyCharacters(parsedCharacters);
 parser.IdentifyDialogue(document,parsedCharacters);
 parsedCharacters.Sort();
 // The loop runs backward so that Remove does not shift items that have not been checked yet.
 for(int index=parsedCharacters.Count-1;index>=0;index--){
 ZalriDor.ScreenplayViewer.CharacterItem character=parsedCharacters[index];
 if(character.Orphan){
 parsedCharacters.Remove(character);
 }
 }
 // Metadata is taken from parser properties as they stand: CreditsLine becomes the title,
 // FoundDate the date, FirstLineFlush the author and ContinuityScriptDate the contact.
 scriptTitle=parser.CreditsLine;
 scriptDate=parser.FoundDate;
 scriptAuthor=parser.FirstLineFlush;
 scriptContact=parser.ContinuityScriptDate;
 OnParseFinished(this);
 } catch(ThreadInterruptedException){
 }
 }
 /// <summary>
 /// When called off the UI thread it re-posts itself through BeginInvoke. Percentages above 100 are
 /// clamped, and the bar is updated only when the value changes.
 /// </summary>
 private void OnParseProgress(object sender,int step,int percent){
 if(this.InvokeRequired){
 this.BeginInvoke(new TaskProgressHandler(OnParseProgress),new object[]{sender,step,percent});
 return;
 }
 int value=System.Math.Min(100,percent);
 if(value!=progressBar.Value){
 progressBar.Value=value;progressBar.Update();
 }
 }
 /// <summary>
 /// Marshals to the UI thread the same way as OnParseProgress.
 /// </summary>
 private void OnParseStatus(object sender,string status){
 if(this.InvokeRequired){
 this.BeginInvoke(new StatusTextHandler(OnParseStatus),new object[]{sender,status});
 return;
 }
 statusLabel.Text=status;}
 /// <summary>
 /// Runs on the UI thread. It resets the progress display, moves the parsed characters into the
 /// shared list, then advances to the next page with Back disabled.
 /// </summary>
 private void OnParseFinished(object sender){
 if(this.InvokeRequired){
 this.BeginInvoke(new ScriptLoadedHandler(OnParseFinished),new object[]{sender});
 return;
 }
 progressBar.Value=0;statusLabel.Text=string.Empty;
 characters.Clear();
 characters.AddRange(parsedCharacters);
 wizard.Next();
 wizard.NextEnabled=true;
 wizard.BackEnabled=false;
 }
 /// <summary>
 /// The menu and the grid are rebuilt every time the page is shown, from the current characters
 /// list.
 /// </summary>
 private void OnActorPageShown(object sender,System.EventArgs e){
 BuildActorMenu();
 FillActorGrid();
 }
 private void BuildActorMenu(){
 // Old items are detached and removed first, so showing the page again does not duplicate entries
 // or handlers.
 ClearActorMenu();
 foreach(System.Speech.Synthesis.VoiceGender gender in System.Enum.GetValues(typeof(System.Speech.Synthesis.VoiceGender))){
 ToolStripMenuItem genderItem=new ToolStripMenuItem(gender.ToString());
 genderItem.Tag=gender;
 genderItem.Click+=new EventHandler(OnGenderMenuClick);
 genderMenuItem.DropDownItems.Add(genderItem);
 }
 foreach(System.Speech.Synthesis.VoiceAge age in System.Enum.GetValues(typeof(System.Speech.Synthesis.VoiceAge))){
 ToolStripMenuItem ageItem=new ToolStripMenuItem(age.ToString());
 ageItem.Tag=age;
 ageItem.Click+=new EventHandler(OnAgeMenuClick);
 ageMenuItem.DropDownItems.Add(ageItem);
 }
 // The "none" and "not actor" entries carry their own text as Tag. Character entries carry the
 // CharacterItem, which lets OnReassignMenuClick tell the two kinds apart.
 ToolStripMenuItem noneItem=new ToolStripMenuItem(Messages.NONE.ToUpper());
 noneItem.Click+=new EventHandler(OnReassignMenuClick);
 noneItem.Tag=noneItem.Text;
 reassignMenuItem.DropDownItems.Add(noneItem);
 ToolStripMenuItem notActorItem=new ToolStripMenuItem(Messages.NOT_ACTOR.ToUpper());
 notActorItem.Click+=new EventHandler(OnReassignMenuClick);
 notActorItem.Tag=notActorItem.Text;
 reassignMenuItem.DropDownItems.Add(notActorItem);
 foreach(ZalriDor.ScreenplayViewer.CharacterItem character in characters){
 ToolStripMenuItem characterItem=new ToolStripMenuItem(character.Name.ToUpper());
 characterItem.Tag=character;
 characterItem.Click+=new EventHandler(OnReassignMenuClick);
 reassignMenuItem.DropDownItems.Add(characterItem);
 }}
 /// <summary>
 /// The -= calls work because delegates for the same method and target compare equal.
 /// </summary>
 private void ClearActorMenu(){
 foreach(ToolStripMenuItem item in genderMenuItem.DropDownItems){
 item.Click-=new EventHandler(OnGenderMenuClick);
 }
 genderMenuItem.DropDownItems.Clear();
 foreach(ToolStripMenuItem item in ageMenuItem.DropDownItems){
 item.Click-=new EventHandler(OnAgeMenuClick);
 }
 ageMenuItem.DropDownItems.Clear();
 foreach(ToolStripMenuItem item in reassignMenuItem.DropDownItems){
 item.Click-=new EventHandler(OnReassignMenuClick);
 }
 reassignMenuItem.DropDownItems.Clear();
 }
 /// <summary>
 /// The chosen gender is applied to the bound row of every selected cell. The grid is then
 /// refreshed to show the change.
 /// </summary>
 private void OnGenderMenuClick(object sender,System.EventArgs e){
 ToolStripMenuItem item=sender as ToolStripMenuItem;
 if(actorGrid.SelectedCells.Count>0){
 System.Speech.Synthesis.VoiceGender gender=(System.Speech.Synthesis.VoiceGender)item.Tag;
 foreach(DataGridViewCell cell in actorGrid.SelectedCells){
 (actorGrid.Rows[cell.RowIndex].DataBoundItem as ActorSetupHolder).ActorGender=gender;
 }
 actorGrid.Refresh();
 }
 }
 private void OnAgeMenuClick(object sender,System.EventArgs e){
 ToolStripMenuItem item=sender as ToolStripMenuItem;
 if(actorGrid.SelectedCells.Count>0){
 System.Speech.Synthesis.VoiceAge age=(System.Speech.Synthesis.VoiceAge)item.Tag;
 foreach(DataGridViewCell cell in actorGrid.SelectedCells){
 (actorGrid.Rows[cell.RowIndex].DataBoundItem as ActorSetupHolder).ActorAge=age;
 }
 actorGrid.Refresh();
 }
 }
 /// <summary>
 /// The Reassign text is the item's Tag string, or the character name in upper case. This matches
 /// the strings in the grid's reassign combo box and what OnFinish compares against.
 /// </summary>
 private void OnReassignMenuClick(object sender,System.EventArgs e){
 ToolStripMenuItem item=sender as ToolStripMenuItem;
 if(actorGrid.SelectedCells.Count>0){
 string reassign=string.Empty;
 ZalriDor.ScreenplayViewer.CharacterItem character=item.Tag as ZalriDor.ScreenplayViewer.CharacterItem;
 if(character==null){
 reassign=(string)item.Tag;
 } else {
 reassign=character.Name.ToUpper();
 }
 foreach(DataGridViewCell cell in actorGrid.SelectedCells){
 (actorGrid.Rows[cell.RowIndex].DataBoundItem as ActorSetupHolder).Reassign=reassign;
 }
 actorGrid.Refresh();
 }
 }
 /// <summary>
 /// Fills the combo columns, which StringTable names, then binds one ActorSetupHolder per
 /// character. The reassign list offers "none", "not actor" and each character name in upper case.
 /// </summary>
 private void FillActorGrid(){
 actorSetups.Clear();
 DataGridViewComboBoxColumn genderComboColumn=actorGrid.Columns[StringTable.G(47815)] as DataGridViewComboBoxColumn;
 genderComboColumn.Items.Clear();
 foreach(System.Speech.Synthesis.VoiceGender gender in System.Enum.GetValues(typeof(System.Speech.Synthesis.VoiceGender))){
 genderComboColumn.Items.Add(gender);
 }
 DataGridViewComboBoxColumn ageComboColumn=actorGrid.Columns[StringTable.G(47840)] as DataGridViewComboBoxColumn;
 ageComboColumn.Items.Clear();
 foreach(System.Speech.Synthesis.VoiceAge age in System.Enum.GetValues(typeof(System.Speech.Synthesis.VoiceAge))){
 ageComboColumn.Items.Add(age);
 }
 DataGridViewComboBoxColumn reassignComboColumn=actorGrid.Columns[StringTable.G(47859)] as DataGridViewComboBoxColumn;
 reassignComboColumn.Items.Clear();
 reassignComboColumn.Items.Add(Messages.NONE.ToUpper());
 reassignComboColumn.Items.Add(Messages.NOT_ACTOR.ToUpper());
 foreach(ZalriDor.ScreenplayViewer.CharacterItem character in characters){
 reassignComboColumn.Items.Add(character.Name.ToUpper());
 ActorSetupHolder setup=new ActorSetupHolder(character);
 actorSetups.Add(setup);
 }
 actorGrid.DataSource=actorSetups;
 }
 /// <summary>
 /// Handles each grid row in order: a reassignment merges the row's dialogue into another
 /// character, "not actor" hands the lines to the narrator, and "none" keeps the character. Every
 /// character left in the list then gets a TTS voice and, when a matching preset is found, a
 /// preset.
 /// </summary>
 private void OnFinish(object sender,WizardCancelEventArgs e){foreach(DataGridViewRow row in actorGrid.Rows){
 ActorSetupHolder setup=row.DataBoundItem as ActorSetupHolder;
 // A character reassigned to another character has its dialogue moved to the target whose Name
 // upper-cased equals the Reassign text. It is then removed from the list even if no target matched.
 if(setup.Reassign!=Messages.NONE.ToUpper()){
 if(setup.Reassign!=Messages.NOT_ACTOR.ToUpper()){
 ZalriDor.ScreenplayViewer.CharacterItem actor=setup.Actor;
 foreach(ZalriDor.ScreenplayViewer.CharacterItem target in characters){
 if(target.Name.ToUpper()==setup.Reassign){
 this.ReassignDialogue(actor, target);
 break;
 }
 }
 // The inner loop breaks before Remove is called, so the characters list is not changed while it
 // is being enumerated.
 characters.Remove(actor);
 continue;
 }
 }
 // The character's dialogue is moved to the narrator, its silence items are deleted, and the
 // character is removed from the list.
 if(setup.Reassign==Messages.NOT_ACTOR.ToUpper()){
 this.RemoveCharacterLines(setup.Actor);
 characters.Remove(setup.Actor);
 }
 }
 foreach(ZalriDor.ScreenplayViewer.CharacterItem character in characters){
 TtsVoice ttsVoice=VoiceTools.FindBestVoice(ttsVoices,character);
 character.Voice.TTSVoiceID=ttsVoice.Id;
 ZalriDor.ScreenplayViewer.PresetItem preset=VoiceTools.FindBestPreset(InstalledPresets.Library.Presets,character);
 // A preset is set, and FirstRun is flagged, only when FindBestPreset returns one. The voice ID is
 // set in every case.
 if(null!=preset){
 character.Voice.PresetID=preset.PresetID.ToString();
 character.Voice.FirstRun=true;
 }
 }
 }
 /// <summary>
 /// Moves every dialogue item of from to to by changing its CharacterID. Items of other element
 /// types are left unchanged.
 /// </summary>
 private void ReassignDialogue(ZalriDor.ScreenplayViewer.CharacterItem from,ZalriDor.ScreenplayViewer.CharacterItem to){foreach(ZalriDor.ScreenplayViewer.BaseScriptItem item in document.Actions){
 if(item.ElementType==ZalriDor.ScreenplayViewer.ScriptElementType.Dialogue){
 ZalriDor.ScreenplayViewer.DialogueScriptItem dialogue=item as ZalriDor.ScreenplayViewer.DialogueScriptItem;
 if(dialogue.CharacterID==from.ID){
 dialogue.CharacterID=to.ID;
 }
 }
 }}
 /// <summary>
 /// Dialogue items are looked up in document.Actions and silence items in document.Action.
 /// </summary>
 private void RemoveCharacterLines(ZalriDor.ScreenplayViewer.CharacterItem character){for(int index=document.Actions.Count-1;index>=0;index--){
 ZalriDor.ScreenplayViewer.BaseScriptItem item=document.Actions[index];
 if(item.ElementType==ZalriDor.ScreenplayViewer.ScriptElementType.Dialogue){
 ZalriDor.ScreenplayViewer.DialogueScriptItem dialogue=item as ZalriDor.ScreenplayViewer.DialogueScriptItem;
 if(dialogue.CharacterID==character.ID){
 // Dialogue is kept but moved to VoiceTools.NarratorId, the same ID as noneCharacter. Silence items for the
 // character are deleted instead.
 dialogue.CharacterID=VoiceTools.NarratorId;
 }
 }
 }
 // Runs backward so that RemoveAt does not skip the item that follows a removed one.
 for(int index=document.Action.Count-1;index>=0;index--){
 ZalriDor.ScreenplayViewer.BaseScriptItem item=document.Action[index];
 if(item.ElementType==ZalriDor.ScreenplayViewer.ScriptElementType.Silence){
 if((item as ZalriDor.ScreenplayViewer.SilentScriptItem).CharacterID==character.ID){
 document.Action.RemoveAt(index);
 }
 }
 }}
 /// <summary>
 /// Sends a StringTable key sequence through SendKeys when the current cell's edit type name
 /// matches a StringTable entry.
 /// </summary>
 private void OnActorCellEnter(object sender,DataGridViewCellEventArgs e){if(actorGrid.CurrentCell.EditType.ToString()==StringTable.G(47888)){
 SendKeys.Send(StringTable.G(47999));
 }}
 /// <summary>
 /// The options group is enabled only while auto-detection is chosen.
 /// </summary>
 private void OnAutoDetectCheckedChanged(object sender,System.EventArgs e){
 if(autoDetectRadioButton.Checked){
 optionsGroupBox.Enabled=true;
 }
 }
 private void OnPlainTextCheckedChanged(object sender,System.EventArgs e){
 if(plainTextRadioButton.Checked){
 optionsGroupBox.Enabled=false;
 }
 }
 private void OnPageChanged(object sender,System.EventArgs e){
 }
 /// <summary>
 /// If the load was cancelled, the wizard returns to the file page.
 /// </summary>
 private void OnLoadPageShown(object sender,System.EventArgs e){
 if(cancelled){
 wizard.ShowPage(wizardPage2);
 }
 }
 /// <summary>
 /// Opens help at a topic that StringTable supplies.
 /// </summary>
 private void OnHelpRequested(object sender,HelpEventArgs e){
 LinkOpener.OpenHelp(this,StringTable.G(909));
 }
 protected override void Dispose(bool disposing){
 if(disposing){
 if(null!=components){
 components.Dispose();
 }
 }
 base.Dispose(disposing);
 }
}
}
