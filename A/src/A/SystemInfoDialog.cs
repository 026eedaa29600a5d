/*
 * Builds a read-only, monospace text report about the machine and the installed product and shows
 * it in a small dialog, along with a numeric id parsed from a debug string. The constructor first
 * lets InitializeComponent create the controls. DoProductDescription then appends the report to
 * machineTB through AppendText, switching SelectionFont so that only the heading is underlined.
 * AddSystemConfigurationData adds Windows version data and a SHA-1 digest, computed by HashOne, of
 * the product and version text. A context-menu item copies the whole report, and HashCoHelper
 * supplies a separate static FNV hash.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Reflection;
using System.Collections.Generic;

namespace A
{
	public sealed class SystemInfoDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// Holds the digits parsed from the debug string, or "no info" when none qualify. The
        /// constructor copies it into serialNumTextBox.
        /// </summary>
        private string machineID;
        private string newLine = Environment.NewLine;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button getSerialNumberButton;
        private System.Windows.Forms.TextBox serialNumTextBox;
        private System.Windows.Forms.Label serialNumLabel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.RichTextBox machineTB;
        private System.Windows.Forms.ContextMenuStrip machineContextMenu;
        private System.Windows.Forms.ToolStripMenuItem copyMenuItem;

		public SystemInfoDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Replaces the designer's font with the generic monospace family so the padded labels
            // line up in columns.
            this.machineTB.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);

            AddDescriptions();

            string curDebugOut = Sys.GetLastDebugString(5377);

            string appIdTag = "AppID:";
            // The id is the text after "AppID:", up to " Pmem" or to the end of the string when
            // that marker is missing. For "x AppID:4821 Pmem 3" this yields "4821".
            int idStart = curDebugOut.IndexOf(appIdTag);
            if (idStart == -1)
            {
                this.machineID = string.Empty;
            }
            else
            {
                idStart += appIdTag.Length;
                int idEnd = curDebugOut.IndexOf(" Pmem", idStart);

                if (idEnd == -1)
                {
                    this.machineID = curDebugOut.Substring(idStart);
                }
                else
                {
                    this.machineID = curDebugOut.Substring(idStart, idEnd - idStart);
                }
            }

            // Anything other than a nonempty run of numeric characters becomes "no info". A space
            // after the tag, as in "AppID: 4821", also gives "no info".
            if (this.machineID.Length == 0)
            {
                this.machineID = "no info";
            }
            else
            {
                foreach (char c in this.machineID)
                {
                    if (!char.IsNumber(c))
                    {
                        this.machineID = "no info";
                        break;
                    }
                }
            }

            this.serialNumTextBox.Text = this.machineID;

            this.getSerialNumberButton.Visible = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region System Configuration Data
        /// <summary>
        /// Each label is followed by the part of this string that lies past the label's own length,
        /// so every value starts in the column equal to this string's length. A label longer than
        /// this string would make Substring throw ArgumentOutOfRangeException.
        /// </summary>
        const string cPadding = "                 ";
        const string cMachineNameObject = "Machine Name";
        const string cTimeRunningObject = "Time Running";
        const string cOSObject = "Operating System";
        const string cNETFramework = ".NET Framework";
        const string cIPAddress = "IP Address";
        const string cUserName = "User";
        const string cCurrentUser = "Current User";
        const string cDomain = "Domain";
        const string cRemaining = "Remaining";
        #endregion System Configuration Data

        private void AddDescriptions()
        {
            DoProductDescription();
        }

        private void DoProductDescription()
        {
            string padding = cPadding;
            machineTB.SelectionFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9, FontStyle.Underline);
            machineTB.AppendText("Product Info:" + newLine + newLine);

            machineTB.SelectionFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericMonospace, 9);

            machineTB.AppendText(cMachineNameObject);
            machineTB.AppendText(padding.Substring(cMachineNameObject.Length));
            machineTB.AppendText(System.Environment.MachineName + newLine);

            machineTB.AppendText(cCurrentUser);
            machineTB.AppendText(padding.Substring(cCurrentUser.Length));
            machineTB.AppendText(System.Environment.UserName + newLine);

            machineTB.AppendText(cOSObject);
            machineTB.AppendText(padding.Substring(cOSObject.Length));
            machineTB.AppendText(System.Environment.OSVersion.ToString() + newLine);

            machineTB.AppendText(cNETFramework);
            machineTB.AppendText(padding.Substring(cNETFramework.Length));
            machineTB.AppendText(Environment.Version.ToString() + newLine);

            // TickCount is milliseconds since system start, read unsigned past 24.9 days. Whole
            // hours, minutes and seconds are shown, without zero padding, so 3,723,000 ms gives
            // "1:2:3".
            int ticks = Environment.TickCount;
            TimeSpan elapsedSpan = TimeSpan.FromMilliseconds((uint)ticks);
            string runningTime = (int)elapsedSpan.TotalHours + ":" + elapsedSpan.Minutes + ":" + elapsedSpan.Seconds + StringTable.Get(61981);

            machineTB.AppendText(cTimeRunningObject);
            machineTB.AppendText(padding.Substring(cTimeRunningObject.Length));
            machineTB.AppendText(runningTime + newLine);

            // Lists every address the host name resolves to, joined with "; " and no trailing
            // separator. An empty list, or a machine name that does not resolve, leaves the value
            // blank.
            IPAddress[] addr = new IPAddress[0];
            try
            {
                addr = Dns.GetHostEntry( Environment.MachineName ).AddressList;
            }
            catch (System.Net.Sockets.SocketException)
            {
            }

            string ip = "";
            int i;
            for( i = 0; i < addr.Length; i++ )
            {
                ip += addr[i].ToString();
                if( i < addr.Length - 1 )
                    ip += "; ";
            }

            machineTB.AppendText(cIPAddress);
            machineTB.AppendText(padding.Substring(cIPAddress.Length));
            machineTB.AppendText(ip + newLine);

            machineTB.AppendText(newLine);

            // add product info
            string prod = string.Format("{0} v{1}\n", Application.ProductName, Application.ProductVersion);
            machineTB.AppendText( prod );

            machineTB.AppendText( newLine );

            AddSystemConfigurationData(prod);

            // Strips the "file:\" text left at the start of the directory derived from the
            // CodeBase URI.
            string installDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase)
                .Replace("file:\\", "");
            machineTB.AppendText("Media Files: " + installDir + newLine);
            machineTB.AppendText("Portable Version: " + String.Format("{0}",PortabilityUtil.IsPortable()) + newLine);
            machineTB.AppendText(newLine);

            machineTB.AppendText(newLine);

            machineTB.AppendText( "Installed Workspaces:" + newLine );
            string def = ScriptVOXWorkspace.Stereo.StandardLayoutMonoLeftKeyName;
            // The entry whose name matches def, the stereo standard key name, is tagged "
            // (default)". The speaker list below follows the same pattern with its own default
            // name.
            foreach( WorkspaceSettingsKeyVal keyVal in ConfigManager.GetWorkspaceSettingsList() )
            {
                machineTB.AppendText( keyVal.Keyname );
                if( keyVal.Keyname == def )
                    machineTB.AppendText( " (default)" );
                machineTB.AppendText( newLine );
            }

            machineTB.AppendText( newLine );

            machineTB.AppendText( "Installed Speakers:" + newLine );
            def = ScriptVOXWorkspace.Stereo.VirtualSpeakerDefaultKeyName;
            foreach( KeyNameKeyValBase keyVal in ConfigManager.GetSpeakerSettingsList() )
            {
                machineTB.AppendText( keyVal.Keyname );
                if( keyVal.Keyname == def )
                    machineTB.AppendText( " (default)" );

                machineTB.AppendText( newLine );

            }
            
            machineTB.AppendText( newLine );

            // GetHKLMKeyData receives this form and returns name/value pairs. Each pair is printed
            // as "name = value" followed by a table string.
            List<NamValPair> keys = MiscFuncs.GetHKLMKeyData(this);
            machineTB.AppendText("Targeted Registry Keys/Values:" + newLine);
            foreach( NamValPair pair in keys )
            {
                machineTB.AppendText( pair.Name + " = " + pair.Value + StringTable.Get(3118) + newLine );
            }

        }

#region System Configuration
        /// <summary>
        /// Sys.GetWindowsVersion fills osInfo and version through ref parameters. If it leaves them
        /// unset, the empty string and 0 are what get printed and hashed.
        /// </summary>
        private void AddSystemConfigurationData( string productNameStr )
        {
            string osInfo = string.Empty;
            int version = 0;

            Sys.GetWindowsVersion(5377, ref osInfo, ref version);

            string padding = cPadding;

            machineTB.AppendText(StringTable.Get(8869));
            machineTB.AppendText(padding.Substring(StringTable.Get(62270).Length));
            machineTB.AppendText(osInfo + newLine);

            machineTB.AppendText(StringTable.Get(62279));
            machineTB.AppendText(padding.Substring(StringTable.Get(62302).Length));
            machineTB.AppendText(version + newLine);

            // The hash input is the product line, the OS text, the version in decimal and a table
            // string, joined with no separators. A change in any of them, even the product line's
            // trailing newline, gives a different digest.
            string fullInfoStr = productNameStr + osInfo + version + StringTable.Get(62321);

            machineTB.AppendText(HashOne(fullInfoStr) + newLine);
            machineTB.AppendText(newLine);
        }
#endregion System Configuration

        /// <summary>
        /// Copy on a RichTextBox copies only the selection, so the whole text is selected first. It
        /// stays selected afterwards.
        /// </summary>
        private void CopyClicked(object sender, EventArgs e)
        {
            this.machineTB.Select(0, this.machineTB.TextLength);
            this.machineTB.Copy();
        }

        /// <summary>
        /// UnicodeEncoding produces UTF-16 little-endian bytes with no byte-order mark, so each
        /// character adds two bytes to the SHA-1 input. BitConverter.ToString writes uppercase hex
        /// pairs joined by dashes, and removing the dashes leaves exactly 40 hex characters.
        /// </summary>
        private string HashOne(string hashIn)
        {
            string str = string.Empty;
            System.Text.UnicodeEncoding encoding = new UnicodeEncoding();
            byte[] hashBytes = encoding.GetBytes(hashIn);
            SHA1 sha = new SHA1CryptoServiceProvider();

            try
            {
                str = BitConverter.ToString(sha.ComputeHash(hashBytes)).Replace("-", "");
            }
            finally
            {
                // Disposal sits in finally so the provider is released even when ComputeHash
                // throws.
                if (sha != null)
                    ((IDisposable)sha).Dispose();
            }
            return str;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// okButton carries DialogResult.OK, so clicking it closes the dialog when it is shown with
        /// ShowDialog. ControlBox is false, which leaves no title-bar buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.getSerialNumberButton = new System.Windows.Forms.Button();
            this.serialNumTextBox = new System.Windows.Forms.TextBox();
            this.serialNumLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.machineTB = new System.Windows.Forms.RichTextBox();
            this.machineContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.machineContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // getSerialNumberButton
            // 
            this.getSerialNumberButton.Location = new System.Drawing.Point(135, 235);
            this.getSerialNumberButton.Name = StringTable.Get(62336);
            this.getSerialNumberButton.Size = new System.Drawing.Size(75, 23);
            this.getSerialNumberButton.TabIndex = 9;
            this.getSerialNumberButton.Text = StringTable.Get(62355);
            this.getSerialNumberButton.UseVisualStyleBackColor = true;
            this.getSerialNumberButton.Visible = false;
            // 
            // serialNumTextBox
            // 
            this.serialNumTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.serialNumTextBox.Location = new System.Drawing.Point(78, 236);
            this.serialNumTextBox.Name = StringTable.Get(62370);
            this.serialNumTextBox.Size = new System.Drawing.Size(51, 20);
            this.serialNumTextBox.TabIndex = 8;
            // 
            // serialNumLabel
            // 
            this.serialNumLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.serialNumLabel.AutoSize = true;
            this.serialNumLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.serialNumLabel.Location = new System.Drawing.Point(14, 239);
            this.serialNumLabel.Name = StringTable.Get(3140);
            this.serialNumLabel.Size = new System.Drawing.Size(58, 13);
            this.serialNumLabel.TabIndex = 7;
            this.serialNumLabel.Text = StringTable.Get(62385);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.okButton.Location = new System.Drawing.Point(306, 234);
            this.okButton.Name = StringTable.Get(1028);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = StringTable.Get(1039);
            // 
            // machineTB
            // 
            this.machineTB.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.machineTB.ContextMenuStrip = this.machineContextMenu;
            this.machineTB.Font = new System.Drawing.Font(StringTable.Get(7652), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.machineTB.Location = new System.Drawing.Point(10, 10);
            this.machineTB.Name = StringTable.Get(62412);
            this.machineTB.ReadOnly = true;
            this.machineTB.Size = new System.Drawing.Size(368, 216);
            this.machineTB.TabIndex = 5;
            this.machineTB.TabStop = false;
            this.machineTB.Text = Messages.EMPTY;
            this.machineTB.WordWrap = false;
            // 
            // machineContextMenu
            // 
            this.machineContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyMenuItem});
            this.machineContextMenu.Name = StringTable.Get(32315);
            this.machineContextMenu.Size = new System.Drawing.Size(172, 26);
            // 
            // copyMenuItem
            // 
            this.copyMenuItem.Name = StringTable.Get(62433);
            this.copyMenuItem.Size = new System.Drawing.Size(171, 22);
            this.copyMenuItem.Text = StringTable.Get(62498);
            this.copyMenuItem.Click += new System.EventHandler(this.CopyClicked);
            // 
            // SystemInfoDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 268);
            this.ControlBox = false;
            this.Controls.Add(this.getSerialNumberButton);
            this.Controls.Add(this.serialNumTextBox);
            this.Controls.Add(this.serialNumLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.machineTB);
            this.Name = StringTable.Get(62533);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.Get(62566);
            this.machineContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}

    internal static class HashCoHelper
    {
        /// <summary>
        /// Returns 0 for null and the offset basis 0x811c9dc5 for an empty string. Each UTF-16 code
        /// unit is XORed in whole, not split into bytes, before the multiply by 0x01000193, and
        /// unchecked lets the product wrap modulo 2^32. Strings made only of characters below 256
        /// therefore hash as standard FNV-1a: "a" gives 0xE40C292C.
        /// </summary>
        internal static uint FNV1Hash(string str)
        {  // uses 32-bit FNV-1a hash algorithm
            uint hash = 0;
            if (str != null)
            {
                hash = 0x811c9dc5;
                for (int i = 0; i < str.Length; i++)
                {
                    hash = unchecked(((uint)str[i] ^ hash) * 0x01000193);
                }
            }
            return hash;
        }
    }
    
}
