using System.Drawing;
using System.Windows.Forms;

namespace A{
public sealed partial class ScriptImportForm{
 /// <summary>
 /// Designer half: the six pages in the order Next walks them (file, load, parse options, parse, actors,
 /// finish) and the bindings of the form's handlers.
 /// </summary>
 private void InitializeComponent(){
 this.components=new System.ComponentModel.Container();
 this.wizard=new Wizard();
 this.wizardPage1=new WizardPage();
 this.wizardPage2=new WizardPage();
 this.wizardPage3=new WizardPage();
 this.wizardPage4=new WizardPage();
 this.wizardPage5=new WizardPage();
 this.wizardPage6=new WizardPage();
 this.headerLabel1=new Label();
 this.headerLabel2=new Label();
 this.headerLabel3=new Label();
 this.headerLabel4=new Label();
 this.headerLabel5=new Label();
 this.headerLabel6=new Label();
 this.headerPicture1=new PictureBox();
 this.headerPicture2=new PictureBox();
 this.headerPicture3=new PictureBox();
 this.headerPicture4=new PictureBox();
 this.headerPicture5=new PictureBox();
 this.headerPicture6=new PictureBox();
 this.descriptionLabel1=new Label();
 this.descriptionLabel2=new Label();
 this.descriptionLabel3=new Label();
 this.descriptionLabel4=new Label();
 this.descriptionLabel5=new Label();
 this.descriptionLabel6=new Label();
 this.browseButton=new Button();
 this.fileTextBox=new TextBox();
 this.fileLabel=new Label();
 this.openFileDialog=new OpenFileDialog();
 this.progressBar=new ProgressBar();
 this.progressLabel=new Label();
 this.statusLabel=new Label();
 this.actorGrid=new DataGridView();
 this.nameColumn=new DataGridViewTextBoxColumn();
 this.genderColumn=new DataGridViewComboBoxColumn();
 this.ageColumn=new DataGridViewComboBoxColumn();
 this.reassignColumn=new DataGridViewComboBoxColumn();
 this.autoDetectRadioButton=new RadioButton();
 this.plainTextRadioButton=new RadioButton();
 this.optionsGroupBox=new GroupBox();
 this.parseOption1CheckBox=new CheckBox();
 this.parseOption2CheckBox=new CheckBox();
 this.actorContextMenu=new ContextMenuStrip(this.components);
 this.reassignMenuItem=new ToolStripMenuItem();
 this.genderMenuItem=new ToolStripMenuItem();
 this.ageMenuItem=new ToolStripMenuItem();
 ((System.ComponentModel.ISupportInitialize)(this.actorGrid)).BeginInit();
 this.SuspendLayout();
 this.SetupPage(this.wizardPage2,this.headerLabel2,this.headerPicture2,this.descriptionLabel2,"Choose the script","Pick the screenplay file to import: plain text, RTF or a document.");
 this.SetupPage(this.wizardPage1,this.headerLabel1,this.headerPicture1,this.descriptionLabel1,"Script loaded","The script file has been read. Next chooses how it is parsed.");
 this.SetupPage(this.wizardPage6,this.headerLabel6,this.headerPicture6,this.descriptionLabel6,"Parse options","Detect the layout of character cues, or read the whole script as narration.");
 this.SetupPage(this.wizardPage5,this.headerLabel5,this.headerPicture5,this.descriptionLabel5,"Parsing the script","Finding scene headings, characters and dialogue.");
 this.SetupPage(this.wizardPage3,this.headerLabel3,this.headerPicture3,this.descriptionLabel3,"Characters","Set each character's gender and age, reassign its lines to another character, or mark it as not an actor.");
 this.SetupPage(this.wizardPage4,this.headerLabel4,this.headerPicture4,this.descriptionLabel4,"Finish","Finish gives each character a voice and puts the script into the editor.");
 // file page
 this.fileLabel.AutoSize=true;
 this.fileLabel.Location=new Point(20,100);
 this.fileLabel.Text="Script file:";
 this.fileTextBox.Location=new Point(20,120);
 this.fileTextBox.Size=new Size(420,20);
 this.fileTextBox.Anchor=AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
 this.fileTextBox.TextChanged+=new System.EventHandler(this.OnFileTextChanged);
 this.browseButton.Location=new Point(450,118);
 this.browseButton.Size=new Size(80,23);
 this.browseButton.Anchor=AnchorStyles.Top|AnchorStyles.Right;
 this.browseButton.Text="Browse...";
 this.browseButton.Click+=new System.EventHandler(this.OnBrowseClick);
 this.openFileDialog.Filter="All files (*.*)|*.*";
 this.wizardPage2.Controls.AddRange(new Control[]{this.fileLabel,this.fileTextBox,this.browseButton});
 this.wizardPage2.Shown+=new System.EventHandler(this.OnFileTextChanged);
 this.wizardPage2.Commit+=new System.EventHandler<WizardCancelEventArgs>(this.OnFilePageCommit);
 // load page
 this.wizardPage1.Shown+=new System.EventHandler(this.OnLoadPageShown);
 // parse options page
 this.autoDetectRadioButton.AutoSize=true;
 this.autoDetectRadioButton.Checked=true;
 this.autoDetectRadioButton.Location=new Point(20,100);
 this.autoDetectRadioButton.Text="Detect the script layout";
 this.autoDetectRadioButton.CheckedChanged+=new System.EventHandler(this.OnAutoDetectCheckedChanged);
 this.optionsGroupBox.Location=new Point(40,125);
 this.optionsGroupBox.Size=new Size(400,75);
 this.optionsGroupBox.Text="Options";
 this.parseOption1CheckBox.AutoSize=true;
 this.parseOption1CheckBox.Checked=true;
 this.parseOption1CheckBox.Location=new Point(15,20);
 this.parseOption1CheckBox.Text="Skip extraneous text";
 this.parseOption2CheckBox.AutoSize=true;
 this.parseOption2CheckBox.Checked=true;
 this.parseOption2CheckBox.Location=new Point(15,45);
 this.parseOption2CheckBox.Text="Handle initials in character names";
 this.optionsGroupBox.Controls.AddRange(new Control[]{this.parseOption1CheckBox,this.parseOption2CheckBox});
 this.plainTextRadioButton.AutoSize=true;
 this.plainTextRadioButton.Location=new Point(20,210);
 this.plainTextRadioButton.Text="Plain text: read everything as narration";
 this.plainTextRadioButton.CheckedChanged+=new System.EventHandler(this.OnPlainTextCheckedChanged);
 this.wizardPage6.Controls.AddRange(new Control[]{this.autoDetectRadioButton,this.optionsGroupBox,this.plainTextRadioButton});
 // parse page
 this.progressLabel.AutoSize=true;
 this.progressLabel.Location=new Point(20,100);
 this.progressLabel.Text="Progress:";
 this.progressBar.Location=new Point(20,120);
 this.progressBar.Size=new Size(510,23);
 this.progressBar.Anchor=AnchorStyles.Top|AnchorStyles.Left|AnchorStyles.Right;
 this.statusLabel.Location=new Point(20,150);
 this.statusLabel.Size=new Size(510,20);
 this.wizardPage5.Controls.AddRange(new Control[]{this.progressLabel,this.progressBar,this.statusLabel});
 this.wizardPage5.Shown+=new System.EventHandler(this.OnParsePageShown);
 // actors page
 this.nameColumn.Name="ColumnName";
 this.nameColumn.HeaderText="Character";
 this.nameColumn.DataPropertyName="ActorName";
 this.genderColumn.Name=StringTable.G(47815);
 this.genderColumn.HeaderText="Gender";
 this.genderColumn.DataPropertyName="ActorGender";
 this.ageColumn.Name=StringTable.G(47840);
 this.ageColumn.HeaderText="Age";
 this.ageColumn.DataPropertyName="ActorAge";
 this.reassignColumn.Name=StringTable.G(47859);
 this.reassignColumn.HeaderText="Reassign";
 this.reassignColumn.DataPropertyName="Reassign";
 this.actorGrid.AutoGenerateColumns=false;
 this.actorGrid.AllowUserToAddRows=false;
 this.actorGrid.AllowUserToDeleteRows=false;
 this.actorGrid.RowHeadersVisible=false;
 this.actorGrid.AutoSizeColumnsMode=DataGridViewAutoSizeColumnsMode.Fill;
 this.actorGrid.Columns.AddRange(new DataGridViewColumn[]{this.nameColumn,this.genderColumn,this.ageColumn,this.reassignColumn});
 this.actorGrid.ContextMenuStrip=this.actorContextMenu;
 this.actorGrid.Location=new Point(20,100);
 this.actorGrid.Size=new Size(510,220);
 this.actorGrid.Anchor=AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;
 this.actorGrid.CellEnter+=new DataGridViewCellEventHandler(this.OnActorCellEnter);
 this.reassignMenuItem.Text="Reassign to";
 this.genderMenuItem.Text="Gender";
 this.ageMenuItem.Text="Age";
 this.actorContextMenu.Items.AddRange(new ToolStripItem[]{this.reassignMenuItem,this.genderMenuItem,this.ageMenuItem});
 this.wizardPage3.Controls.Add(this.actorGrid);
 this.wizardPage3.Shown+=new System.EventHandler(this.OnActorPageShown);
 // the wizard
 this.wizard.Dock=DockStyle.Fill;
 this.wizard.AddPage(this.wizardPage2);
 this.wizard.AddPage(this.wizardPage1);
 this.wizard.AddPage(this.wizardPage6);
 this.wizard.AddPage(this.wizardPage5);
 this.wizard.AddPage(this.wizardPage3);
 this.wizard.AddPage(this.wizardPage4);
 this.wizard.Finish+=new System.EventHandler<WizardCancelEventArgs>(this.OnFinish);
 this.wizard.PageChanged+=new System.EventHandler(this.OnPageChanged);
 // the form
 this.AutoScaleDimensions=new SizeF(6F,13F);
 this.AutoScaleMode=AutoScaleMode.Font;
 this.ClientSize=new Size(560,400);
 this.Controls.Add(this.wizard);
 this.FormBorderStyle=FormBorderStyle.FixedDialog;
 this.MaximizeBox=false;
 this.MinimizeBox=false;
 this.ShowInTaskbar=false;
 this.StartPosition=FormStartPosition.CenterParent;
 this.Text="Import a script";
 this.HelpRequested+=new HelpEventHandler(this.OnHelpRequested);
 // The parsers report status and progress through the hub on the worker thread; the handlers
 // marshal to this form. The finish is ParseScript's own call, made once the results are ready.
 ScriptController.Current.StatusChanged+=this.OnParseStatus;
 ScriptController.Current.TaskProgress+=this.OnParseProgress;
 this.FormClosed+=delegate{
 ScriptController.Current.StatusChanged-=this.OnParseStatus;
 ScriptController.Current.TaskProgress-=this.OnParseProgress;
 };
 ((System.ComponentModel.ISupportInitialize)(this.actorGrid)).EndInit();
 this.ResumeLayout(false);
 }
 private void SetupPage(WizardPage page,Label header,PictureBox picture,Label description,string title,string text){
 page.Size=new Size(560,360);
 header.AutoSize=true;
 header.Font=new Font(FontFamily.GenericSansSerif,11F,FontStyle.Bold);
 header.Location=new Point(20,15);
 header.Text=title;
 picture.Location=new Point(480,10);
 picture.Size=new Size(48,48);
 picture.Anchor=AnchorStyles.Top|AnchorStyles.Right;
 description.Location=new Point(20,45);
 description.Size=new Size(450,45);
 description.Text=text;
 page.Controls.AddRange(new Control[]{header,picture,description});
 }
}
}
