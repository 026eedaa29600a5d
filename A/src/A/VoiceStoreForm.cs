/*
 * Shows the installed premium voice-modification products in a grid and lets the user activate
 * one, remove its license, or uninstall it. LoadProducts rebuilds the shared products list and the
 * grid, grouping presets by product ID and setting each row's activation icon from a license
 * check. It runs when the form loads and again after every successful activation, license removal
 * or uninstall, so each of these reloads replaces every ProductHolder. Selecting a row fills the
 * header panel and buttons from its ProductHolder, and each action then raises a change event on
 * ScriptController.Current.
 */
#pragma warning disable 108
#pragma warning disable 114
namespace A {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Diagnostics;
	
	public sealed class VoiceStoreForm: System.Windows.Forms.Form {
		/// <summary>
		/// One holder per product ID, in preset order; it is the grid's DataSource, so it must not
		/// be replaced while bound, only cleared and refilled by LoadProducts.
		/// </summary>
		private List<VoiceStoreForm.ProductHolder> products = new List<VoiceStoreForm.ProductHolder>();

		public VoiceStoreForm() {
			InitializeComponent();
		}

		private void OnFormLoad(object sender, EventArgs e) {
			// Skipped in the designer, where the preset library and license calls would run at
			// design time.
			if (!this.DesignMode) {
				this.LoadProducts();
			}
		}

		/// <summary>
		/// Clears both the binding and all columns, including the ones InitializeComponent added,
		/// then builds three columns. Only the name column has a DataPropertyName; the installed
		/// text and activation image are written per row after binding.
		/// </summary>
		private void LoadProducts() {
			productGrid.DataSource = null;
			productGrid.Columns.Clear();

			DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
			column1.Name = "ColumnName";
			column1.HeaderText = "voice modification product";
			column1.DataPropertyName = "ProductName";
			column1.Width = 345;
			// With Fill mode the weights work out to 149, 50 and 32, so the name column gets about
			// 149/231, or roughly 64%, of the grid width.
			column1.FillWeight = .149f * 1000;
			column1.DisplayIndex = 0;
			int columnindex = productGrid.Columns.Add(column1);

			DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
			column2.Name = "ColumnInstalled";
			column2.HeaderText = "installed";
			column2.Width = 100;
			column2.FillWeight = .05f * 1000f;
			column2.DisplayIndex = 1;
			int columnindex2 = productGrid.Columns.Add(column2);

			DataGridViewImageColumn column3 = new DataGridViewImageColumn();
			column3.Name = "ColumnActivated";
			column3.HeaderText = StringTable.G(633);
			column3.Width = 76;
			column3.FillWeight = .032f * 1000f;
			column3.DisplayIndex = 2;
			int columnindex3 = productGrid.Columns.Add(column3);


			products.Clear();
			string licenseText = string.Empty;
			int licenseCode = 0;

			// Presets sharing a ProductID collapse into one holder whose Voices list collects each
			// preset name.
			InstalledFeaturesList installedVox = InstalledPresets.Library.Presets;
			foreach (ZalriDor.ScreenplayViewer.PresetItem item in installedVox) {
				ZalriDor.ScreenplayViewer.PresetItem item2 = item;
				VoiceStoreForm.ProductHolder ProductHolder = FindProduct(item2.ProductID);
				if (ProductHolder == null) {
					ProductHolder = new VoiceStoreForm.ProductHolder(item2.ProductID, item2.ProductName, item2.ProductVersion);
					// Only presets that require purchase are added to the list; for other presets
					// a holder is built and given a voice but is never added, so those products
					// never appear in the grid.
					if (item2.RequiresPurchase) {
						ProductHolder.InstalledType = "premium";
						ProductHolder.Installed = true;


						int productId = 0;
						// A non-numeric ProductID skips the license check, leaving Activated
						// false.
						if (int.TryParse(item2.ProductID, out productId)) {
							WS licenseState = JS.G(productId, ref licenseText, ref licenseCode);
							// The product counts as activated only when the returned state equals
							// WS.Z; any other state shows it as not activated.
							if (licenseState != WS.Z) {
								ProductHolder.Activated = false;
							}
							else {
								ProductHolder.Activated = true;
							}
						}

						this.products.Add(ProductHolder);
					}
				}
				ProductHolder.AddVoice(item2.PresetName);
			}

			productGrid.DataSource = this.products;

			// Runs after binding because rows exist only once DataSource is set; index 1 of
			// statusIcons is the green image and index 0 the gray one.
			foreach (DataGridViewRow item3 in productGrid.Rows) {
				DataGridViewCell cell = item3.Cells["ColumnActivated"];
				VoiceStoreForm.ProductHolder DataBoundItem = item3.DataBoundItem as VoiceStoreForm.ProductHolder;
				if (DataBoundItem.Activated) {
					cell.Value = statusIcons.Images[1];
				}
				else {
					cell.Value = statusIcons.Images[0];
				}

				// column two	
				item3.Cells["ColumnInstalled"].Value = DataBoundItem.InstalledType;
			}
		}
		/// <summary>
		/// Linear search by exact string match; returns null when no holder has that ID, which
		/// LoadProducts uses to decide whether to create a new one.
		/// </summary>
		private VoiceStoreForm.ProductHolder FindProduct(string productId) {
			VoiceStoreForm.ProductHolder found = null;
			foreach (VoiceStoreForm.ProductHolder holder in this.products) {
				VoiceStoreForm.ProductHolder ProductHolder = holder;
				if (ProductHolder.ProductID == productId) {
					found = ProductHolder;
					break;
				}
			}
			return found;
		}
		private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e) {

		}

		private void OnSelectionChanged(object sender, EventArgs e) {
			// MultiSelect is off and rows are selected whole, so SelectedRows[0] is the single
			// selected product.
			if (productGrid.SelectedRows.Count > 0) {
				VoiceStoreForm.ProductHolder DataBoundItem = productGrid.SelectedRows[0].DataBoundItem as VoiceStoreForm.ProductHolder;
				labelName.Text = DataBoundItem.ProductName;
				string str = string.Empty;
				// Voice names are joined with commas, for example voices "A" and "B" give "This
				// modification adds the following voices: A, B"; with no voices the Description is
				// shown, which stays empty unless set.
				if (DataBoundItem.Voices.Count > 0) {
					str = "This modification adds the following voices: ";
					bool flag = true;
					foreach (string str2 in DataBoundItem.Voices) {
						if (!flag) {
							str = str + ", ";
						}
						str = str + str2;
						flag = false;
					}
				}
				else {
					str = DataBoundItem.Description;
				}
				labelDescription.Text = str;
				this.UpdateActivateButton(DataBoundItem.Activated);
				buttonUninstall.Visible = DataBoundItem.Installed;
			}
		}
		/// <summary>
		/// The button doubles as a toggle: red with the remove-license text when activated, green
		/// with the activate text otherwise.
		/// </summary>
		private void UpdateActivateButton(bool activated) {
			if (activated) {
				buttonActivate.Text = Messages.REMOVE_LICENSE;
				buttonActivate.ForeColor = Color.DarkRed;
			}
			else {
				buttonActivate.Text = StringTable.G(703);
				buttonActivate.ForeColor = Color.ForestGreen;
			}
		}

		/// <summary>
		/// Toggles the license state of the selected product. Nothing happens when its ProductID
		/// does not parse as an integer.
		/// </summary>
		private void OnActivateClick(object sender, EventArgs e) {
			if (productGrid.SelectedRows.Count > 0) {
				VoiceStoreForm.ProductHolder DataBoundItem = productGrid.SelectedRows[0].DataBoundItem as VoiceStoreForm.ProductHolder;
				int productId = 0;
				if (int.TryParse(DataBoundItem.ProductID, out productId)) {
					if (DataBoundItem.Activated) {
						this.RemoveLicense(DataBoundItem, productId);
					}
					else {
						this.ActivateProduct(DataBoundItem, productId);
					}
					// The holder here has been dropped from the list by the LoadProducts reload,
					// but its Activated value was set before the reload, so the button still
					// matches the new state.
					this.UpdateActivateButton(DataBoundItem.Activated);
				}
			}
		}
		/// <summary>
		/// Unlike the button, a double-click only activates and never removes a license.
		/// </summary>
		private void OnCellDoubleClick(object sender, DataGridViewCellMouseEventArgs e) {
			if (productGrid.SelectedRows.Count > 0) {
				VoiceStoreForm.ProductHolder DataBoundItem = productGrid.SelectedRows[0].DataBoundItem as VoiceStoreForm.ProductHolder;
				int productId = 0;
				if (int.TryParse(DataBoundItem.ProductID, out productId)) {
					if (!DataBoundItem.Activated) {
						this.ActivateProduct(DataBoundItem, productId);
					}
					this.UpdateActivateButton(DataBoundItem.Activated);
				}
			}
		}

		/// <summary>
		/// Checks the license state first and calls the four-argument JS.G only if that state is
		/// not WS.Z. The grid is reloaded and the change event raised only when one of the two
		/// calls succeeds.
		/// </summary>
		private void ActivateProduct(VoiceStoreForm.ProductHolder holder, int productId) {
			bool flag = false;
			string text = null; int licenseCode = 0;
			if (JS.G(productId, ref text, ref licenseCode) == WS.Z) {
				flag = true;
			}
			else {
				if (JS.G(productId, StringTable.G(736), holder.ProductName, null)) {
					flag = true;
				}
			}
			if (flag) {
				holder.Activated = true;
				this.LoadProducts();
				ScriptController.Current.RaiseProductChanged(this, holder.ProductID);
			}
		}
		/// <summary>
		/// Acts only after the user answers Yes; choosing No leaves the license, the grid and the
		/// event untouched.
		/// </summary>
		private void RemoveLicense(VoiceStoreForm.ProductHolder holder, int productId) {
			if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, Messages.DELETELICENSE_TEXT
				, Messages.DELETELICENSE_TITLE, System.Windows.Forms.MessageBoxButtons.YesNo)) {
				JS.U(productId);
				holder.Activated = false;
				this.LoadProducts();
				ScriptController.Current.RaiseProductChanged(this, holder.ProductID);
			}
		}

		private void OnUninstallClick(object sender, EventArgs e) {
			if (productGrid.SelectedRows.Count > 0) {
				VoiceStoreForm.ProductHolder DataBoundItem = productGrid.SelectedRows[0].DataBoundItem as VoiceStoreForm.ProductHolder;
				int num;
				if (int.TryParse(DataBoundItem.ProductID, out num)) {

					// An activated product cannot be uninstalled; the user must remove its license
					// first.
					if (DataBoundItem.Activated) {
						MessageBox.Show(Messages.DEACTIVATE_VOICE_MOD);
						return;
					}
					if (DialogResult.Yes == MessageBox.Show(
						string.Format(Messages.UNINSTALL_VOICE_MOD_MESSAGE, DataBoundItem.ProductName),
						Messages.UNINSTALL_VOICE_MOD_CAPTION,
						MessageBoxButtons.YesNo)) {
						UninstallProduct(DataBoundItem, num);
					}
				}
			}
		}

		/// <summary>
		/// Builds the installed.xml path under common application data, falling back to the
		/// per-user application data folder if the first lookup throws. It creates any missing
		/// folders along the way.
		/// </summary>
		private void UninstallProduct(VoiceStoreForm.ProductHolder holder, int productId) {
			string commonAppDataRoot = string.Empty;
			try {
				string commonAppData = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				commonAppDataRoot += commonAppData;
			} catch {
				try {
					string commonAppData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
					commonAppDataRoot += commonAppData;
				} catch {
					// we tried
				}
			}

			try {
				// If both folder lookups threw, the path stays empty and nothing is done.
				if (commonAppDataRoot != string.Empty) {
					if (!System.IO.Directory.Exists(commonAppDataRoot)) {
						System.IO.DirectoryInfo rootInfo = System.IO.Directory.CreateDirectory(commonAppDataRoot);
					}
					string sbFolder = System.IO.Path.Combine(commonAppDataRoot, StringTable.G(65));
					if (!System.IO.Directory.Exists(sbFolder)) {
						System.IO.DirectoryInfo sbInfo = System.IO.Directory.CreateDirectory(sbFolder);
					}
					string prodFolder = System.IO.Path.Combine(sbFolder, "VoiceX");
					if (!System.IO.Directory.Exists(prodFolder)) {
						System.IO.Directory.CreateDirectory(prodFolder);
					}

					string installedFile = System.IO.Path.Combine(prodFolder, "installed.xml");
					if (System.IO.File.Exists(installedFile)) {
						System.Xml.XmlDocument document = new System.Xml.XmlDocument();
						document.Load(installedFile);
						System.Xml.XmlNode node = document.SelectSingleNode("installed_voices");
						if (node != null) {
							System.Xml.XmlNodeList list = node.SelectNodes("voice");

							foreach (System.Xml.XmlNode node2 in list) {
								System.Xml.XmlNode nameNode = node2.SelectSingleNode("name");
								System.Xml.XmlNode idNode = node2.SelectSingleNode("product_id");
								System.Xml.XmlNode cmd = node2.SelectSingleNode("command");

								// IDs are compared as decimal text, so productId 42 matches only a
								// product_id of exactly "42".
								if (idNode.InnerText == "" + productId) {

									System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("cmd.exe",
										"/C " + cmd.InnerText + " /u /silent");
									using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(info))
										process.WaitForExit(30000);
									// reload voices onto list
									InstalledPresets.Library.Reload();
									this.LoadProducts();
									ScriptController.Current.RaiseProductsChanged(this);
									// Only the first matching voice entry is processed.
									break;
								}
							}
						}
					}
				}
			}
			catch {
				// do nothing. file probably not available.
			}
		}
		private void OnHelpRequested(object sender, HelpEventArgs e) {
			LinkOpener.OpenHelp(this, "Screenplay_Voices.xml");
		}
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Row object bound to the grid. Only ProductName is public, so it is the one property the
		/// bound name column can read; the other values reach the grid through the per-row loop in
		/// LoadProducts.
		/// </summary>
		public class ProductHolder {
			private string _productID;
			private string _productName;
			private string _productVersion;
			private bool _activated;
			private bool _installed;
			private string _installedType;
			private string _description = string.Empty;
			private List<string> _voices = new List<string>();
			public ProductHolder(string productId, string productName, string version) {
				this._productID = productId;
				this._productName = productName;
				this._productVersion = version;
				_activated = false;
				_installed = false;
				_installedType = string.Empty;
				_description = string.Empty;
			}

			internal string ProductID {
				get {
					return this._productID;
				}
			}
			public string ProductName {
				get {
					return this._productName;
				}
			}
			internal string ProductVersion {
				get {
					return this._productVersion;
				}
			}
			internal bool Activated {
				set {
					this._activated = value;
				}
				get {
					return this._activated;
				}
			}
			internal bool Installed {
				get {
					return this._installed;
				}
				set {
					this._installed = value;
				}
			}
			internal string InstalledType {
				get {
					return this._installedType;
				}
				set {
					this._installedType = value;
				}
			}
			internal List<string> Voices {
				get {
					return this._voices;
				}
			}
			internal string Description {
				get {
					return this._description;
				}
				set {
					this._description = value;
				}
			}



			public void AddVoice(string voice) {
				this._voices.Add(voice);
			}
		}

		/// <summary>
		/// Match the column names that LoadProducts uses as literals when creating columns and
		/// looking up cells.
		/// </summary>
		private const string ColumnNameKey = "ColumnName";
		private const string ColumnInstalledKey = "ColumnInstalled";
		private const string ColumnActivatedKey = "ColumnActivated";
		private const int FormCode = 5633;
		private IContainer components;
		private Button buttonClose;
		private DataGridView productGrid;
		private Button buttonActivate;
		private ImageList statusIcons;
		private Label labelName;
		private Panel headerPanel;
		private Label labelDescription;
		private Button buttonUninstall;
		private DataGridViewTextBoxColumn columnProduct;

		private DataGridViewTextBoxColumn columnInstalled;
		private DataGridViewImageColumn columnActivated;
		/// <summary>
		/// Builds the dialog's controls and wires the grid, button, load and help events. The three
		/// columns created here are removed and rebuilt by LoadProducts when the form loads.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(VoiceStoreForm));
			buttonClose = new Button();
			productGrid = new DataGridView();
			buttonActivate = new Button();
			statusIcons = new ImageList(components);
			labelName = new Label();
			headerPanel = new Panel();
			buttonUninstall = new Button();
			labelDescription = new Label();
			columnProduct = new DataGridViewTextBoxColumn();
			columnInstalled = new DataGridViewTextBoxColumn();
			columnActivated = new DataGridViewImageColumn();
			((ISupportInitialize)(productGrid)).BeginInit();
			headerPanel.SuspendLayout();
			SuspendLayout();
			buttonClose.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			buttonClose.DialogResult = DialogResult.OK;
			buttonClose.FlatStyle = FlatStyle.System;
			buttonClose.Location = new Point(0x169, 0x105);
			buttonClose.Name = "button_close";
			buttonClose.Size = new Size(75, 0x17);
			buttonClose.TabIndex = 6;
			buttonClose.Text = "Close";
			buttonClose.UseVisualStyleBackColor = true;
			productGrid.AllowUserToAddRows = false;
			productGrid.AllowUserToDeleteRows = false;
			productGrid.AllowUserToResizeColumns = false;
			productGrid.AllowUserToResizeRows = false;
			productGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			productGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;

			productGrid.Columns.AddRange(new DataGridViewColumn[] {
				columnProduct,
				columnInstalled,
				columnActivated});
			productGrid.Location = new Point(12, 76);
			productGrid.MultiSelect = false;
			productGrid.Name = "dg_products";
			productGrid.ReadOnly = true;
			productGrid.RowHeadersVisible = false;
			productGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			productGrid.Size = new Size(0x1a8, 0xb3);
			productGrid.TabIndex = 7;
			productGrid.CellPainting += new DataGridViewCellPaintingEventHandler(OnCellPainting);
			productGrid.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(OnCellDoubleClick);
			productGrid.SelectionChanged += new EventHandler(OnSelectionChanged);
			buttonActivate.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			buttonActivate.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte) (0)));
			buttonActivate.ForeColor = Color.ForestGreen;
			buttonActivate.Location = new Point(0x119, 3);
			buttonActivate.Name = "button_pd_install";
			buttonActivate.Size = new Size(140, 34);
			buttonActivate.TabIndex = 8;
			buttonActivate.Text = "Use Now";
			buttonActivate.UseVisualStyleBackColor = true;
			buttonActivate.Click += new EventHandler(OnActivateClick);
			statusIcons.ImageStream = ((ImageListStreamer) (resources.GetObject("iconlist1.ImageStream")));
			statusIcons.TransparentColor = Color.Transparent;
			statusIcons.Images.SetKeyName(0, "gray.png");
			statusIcons.Images.SetKeyName(1, "green.png");
			labelName.AutoSize = true;
			labelName.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, ((byte) (0)));
			labelName.ForeColor = Color.White;
			labelName.Location = new Point(7, 6);
			labelName.Name = "label_name";
			labelName.Size = new Size(72, 20);
			labelName.TabIndex = 9;
			labelName.Text = "Polarity";
			headerPanel.BackColor = Color.LightSlateGray;
			headerPanel.Controls.Add(buttonUninstall);
			headerPanel.Controls.Add(labelDescription);
			headerPanel.Controls.Add(buttonActivate);
			headerPanel.Controls.Add(labelName);
			headerPanel.Location = new Point(12, 10);
			headerPanel.Name = "panel1";
			headerPanel.Size = new Size(424, 69);
			headerPanel.TabIndex = 10;
			buttonUninstall.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			buttonUninstall.Location = new Point(0x119, 40);
			buttonUninstall.Name = "button_pd_uninstall";
			buttonUninstall.Size = new Size(140, 0x17);
			buttonUninstall.TabIndex = 11;
			buttonUninstall.Text = "Uninstall";
			buttonUninstall.UseVisualStyleBackColor = true;
			buttonUninstall.Click += new EventHandler(OnUninstallClick);
			labelDescription.ForeColor = Color.White;
			labelDescription.Location = new Point(7, 0x20);
			labelDescription.Name = "label_desc";
			labelDescription.Size = new Size(0x10c, 0x1f);
			labelDescription.TabIndex = 10;
			labelDescription.Text = "a good voice to get.";
			columnProduct.DataPropertyName = "ProductName";
			columnProduct.FillWeight = 149.2386f;
			columnProduct.HeaderText = "voice modification product";
			columnProduct.Name = "product";
			columnProduct.ReadOnly = true;
			columnInstalled.HeaderText = "installed";
			columnInstalled.Name = "ColumnInstalled";
			columnInstalled.ReadOnly = true;
			columnActivated.FillWeight = 32.76142f;
			columnActivated.HeaderText = StringTable.G(633);
			columnActivated.Name = "ColumnActivated";
			columnActivated.ReadOnly = true;
			columnActivated.Resizable = DataGridViewTriState.True;
			columnActivated.SortMode = DataGridViewColumnSortMode.Automatic;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(448, 0x128);
			Controls.Add(productGrid);
			Controls.Add(headerPanel);
			Controls.Add(buttonClose);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "purchase_form";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Voice Store";
			Load += new EventHandler(OnFormLoad);
			HelpRequested += new HelpEventHandler(OnHelpRequested);
			((ISupportInitialize)(productGrid)).EndInit();
			headerPanel.ResumeLayout(false);
			headerPanel.PerformLayout();
			ResumeLayout(false);
		}
	}


}
