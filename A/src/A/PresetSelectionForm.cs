/*
 * Shows a dialog that lists installed presets in a data-bound grid, lets the user mark one as the
 * current choice and toggle favorites, and plays a spoken preview of the highlighted preset.
 * RefreshPresets rebuilds the columns and the bound list from the library, applying the
 * All/Favorites radio buttons and the name prefix filter, then PresetGrid_RowsAdded sets each
 * row's icons. Highlighting a row builds previewVoice and previewName. The Preview button starts a
 * background thread that repeatedly synthesizes a test sentence, hands it to the host's engine and
 * waits for it to play. When that thread ends it raises PreviewFinished, which is marshalled back
 * to the UI thread to reset the button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Speech.Synthesis;
using System.Threading;
using System.Windows.Forms;
using ZalriDor;
using ZalriDor.ScreenplayViewer;
using ZalriDor.ScreenplayViewer.ActorView;
using ZalriDor.SVGlue;

namespace A
{
	/// <summary>
	/// The preview thread and the UI thread share previewVoice, previewName, stopRequested,
	/// engineNeedsStart and the preview buffer fields; only the UI thread touches the grid.
	/// </summary>
	public sealed class PresetSelectionForm : Form
	{
		/// <summary>
		/// Signature of PreviewFinished; when raised from the preview thread, the sender is the
		/// form itself.
		/// </summary>
		internal delegate void PreviewFinishedHandler(object sender);

		/// <summary>
		/// The preset marked as current. PresetGrid_RowsAdded matches rows to it by reference, so
		/// it only shows as selected when the library holds that same object.
		/// </summary>
		private PresetItem selectedPreset;

		private List<PresetItemHolder> presetHolders = new List<PresetItemHolder>();

		private DataGridViewRow selectedRow;

		/// <summary>
		/// Selection-column cell that currently shows the selected icon; it is reset to the
		/// unselected icon before another cell takes it.
		/// </summary>
		private DataGridViewCell selectedCell;

		private TtsVoice actor;

		/// <summary>
		/// Voice settings built from the highlighted row in PresetGrid_SelectionChanged and read by
		/// the preview thread on each pass.
		/// </summary>
		private VoiceItem previewVoice;

		/// <summary>
		/// Name spoken in the preview sentence; it may carry an appended licence message.
		/// </summary>
		private string previewName = string.Empty;

		private JO voiceEngine;

		private Thread previewThread;

		/// <summary>
		/// Set by StopPreview and checked by the preview thread between steps and during its wait,
		/// so that it leaves its loop.
		/// </summary>
		private bool stopRequested;

		private byte[] previewBuffer;

		/// <summary>
		/// Pins previewBuffer so its address can be passed to the engine; it is freed before each
		/// new buffer and when the thread ends.
		/// </summary>
		private GCHandle previewBufferHandle;

		/// <summary>
		/// Set when InitializeEngine's setup call succeeds. The next synthesized pass then calls
		/// voiceEngine.Z() instead of waiting out the playing time, and clears the flag.
		/// </summary>
		private bool engineNeedsStart;

		private const string FavoritesColumnName = "ColumnFavorites";

		private const string SelectedColumnName = "ColumnSelected";

		/// <summary>
		/// Indexes into favoriteImages and selectionImages; they must match the key order set in
		/// InitializeComponent.
		/// </summary>
		private const int FavoriteOffImageIndex = 0;

		private const int FavoriteOnImageIndex = 1;

		private const int SelectedHeaderImageIndex = 0;

		private const int SelectedImageIndex = 1;

		private const int UnselectedImageIndex = 2;

		private IContainer components;

		private Button cancelButton;

		private Button okButton;

		private Label showLabel;

		private RadioButton allRadioButton;

		private Label filterLabel;

		private TextBox filterTextBox;

		private GroupBox separatorGroupBox;

		private RadioButton favoritesRadioButton;

		private Label currentPresetCaptionLabel;

		private Label currentPresetLabel;

		private DataGridView presetGrid;

		private ImageList favoriteImages;

		private ImageList selectionImages;

		private Button selectButton;

		private ContextMenuStrip gridContextMenu;

		private ToolStripMenuItem selectMenuItem;

		private ToolStripMenuItem toggleFavoriteMenuItem;

		private Button previewButton;

		private Panel headerPanel;

		internal event PresetSelectionForm.PreviewFinishedHandler PreviewFinished;

		/// <summary>
		/// Raised at the end of PreviewThreadProc, so handlers run on the preview thread unless
		/// they marshal themselves.
		/// </summary>
		internal void OnPreviewFinished(object sender)
		{
			if (this.PreviewFinished != null)
			{
				this.PreviewFinished(sender);
			}
		}

		public PresetItem SelectedPreset
		{
			get
			{
				return this.selectedPreset;
			}
		}

		/// <summary>
		/// Takes the host document's Sout as the engine for previews and subscribes
		/// Form_PreviewFinished, which Dispose removes again.
		/// </summary>
		public PresetSelectionForm(PresetItem preset, TtsVoice actor)
		{
			this.InitializeComponent();
			this.selectedPreset = preset;
			MainForm engineHost = ScriptController.Current.GetDocument(this);
			this.actor = actor;
			this.voiceEngine = engineHost.Sout;
			this.PreviewFinished += new PresetSelectionForm.PreviewFinishedHandler(this.Form_PreviewFinished);
		}

		private void PresetSelectionForm_Load(object sender, EventArgs e)
		{
			// Skips filling the grid when the form is opened in the designer.
			if (!base.DesignMode)
			{
				this.RefreshPresets();
			}
		}

		/// <summary>
		/// Rebuilds the four columns in display order: selection, name, second text column,
		/// favorite. Their names are the keys the other handlers compare against, so the strings
		/// here and there must stay identical. The icon columns use FillWeight 1 and an 18-pixel
		/// minimum, so Fill mode gives nearly all the width to the two text columns.
		/// </summary>
		private void CreateColumns()
		{
			this.presetGrid.Columns.Clear();
			DataGridViewImageColumn selectedColumn = new DataGridViewImageColumn();
			selectedColumn.FillWeight = 1f;
			selectedColumn.HeaderText = "";
			selectedColumn.Image = null;
			selectedColumn.MinimumWidth = 18;
			selectedColumn.Name = StringTable.G(56676);
			selectedColumn.ReadOnly = true;
			selectedColumn.DisplayIndex = 0;
			this.presetGrid.Columns.Add(selectedColumn);
			DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
			nameColumn.DataPropertyName = StringTable.G(823);
			nameColumn.FillWeight = 220.3534f;
			nameColumn.HeaderText = StringTable.G(823);
			nameColumn.MinimumWidth = 40;
			nameColumn.Name = StringTable.G(493);
			nameColumn.ReadOnly = true;
			nameColumn.DisplayIndex = 1;
			nameColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			this.presetGrid.Columns.Add(nameColumn);
			DataGridViewTextBoxColumn secondColumn = new DataGridViewTextBoxColumn();
			secondColumn.DataPropertyName = StringTable.G(57815);
			secondColumn.FillWeight = 141.5114f;
			secondColumn.HeaderText = StringTable.G(57836);
			secondColumn.MinimumWidth = 40;
			secondColumn.Name = StringTable.G(57859);
			secondColumn.ReadOnly = true;
			secondColumn.DisplayIndex = 2;
			secondColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			this.presetGrid.Columns.Add(secondColumn);
			DataGridViewImageColumn favoritesColumn = new DataGridViewImageColumn();
			favoritesColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			favoritesColumn.FillWeight = 1f;
			favoritesColumn.HeaderText = "";
			favoritesColumn.Image = null;
			favoritesColumn.MinimumWidth = 18;
			favoritesColumn.Name = StringTable.G(57880);
			favoritesColumn.ReadOnly = true;
			favoritesColumn.Width = 18;
			favoritesColumn.DisplayIndex = 3;
			this.presetGrid.Columns.Add(favoritesColumn);
		}

		/// <summary>
		/// Rebuilds the grid from the library whenever a filter input changes. A preset is kept
		/// when All is checked or it is a favorite, and when its name starts with the filter text,
		/// ignoring case. For example, filter "ro" keeps "Robot" and "rough" but not "Hero", and an
		/// empty filter keeps every preset. Clearing DataSource before CreateColumns drops the old
		/// bound rows first.
		/// </summary>
		private void RefreshPresets()
		{
			this.presetGrid.DataSource = null;
			// A new list each time: Mono's grid keeps the old list's position for the same list.
			this.presetHolders = new List<PresetItemHolder>();
			this.CreateColumns();
			string text = this.filterTextBox.Text;
			foreach (PresetItem current in InstalledPresets.Library.Presets)
			{
				if (this.allRadioButton.Checked || current.Favorite)
				{
					if (text.Length == 0 || current.PresetName.ToLower().StartsWith(text.ToLower()))
					{
						this.presetHolders.Add(new PresetItemHolder(current));
					}
				}
			}
			this.presetGrid.DataSource = this.presetHolders;
			// Mono adds bound rows without raising RowsAdded, so their icons and the current preset
			// are set here; where the grid raised it, they are only set again.
			this.PresetGrid_RowsAdded(this.presetGrid, new DataGridViewRowsAddedEventArgs(0, this.presetGrid.Rows.Count));
		}

		/// <summary>
		/// Walks the added range from e.RowIndex to e.RowIndex + e.RowCount - 1, e.g. 0..4 for five
		/// rows from index 0. It sets each row's favorite icon from the item and its selection icon
		/// by comparing the item with selectedPreset. A match also records selectedRow and
		/// selectedCell and shows the name in the header label.
		/// </summary>
		private void PresetGrid_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			int end = e.RowCount + e.RowIndex;
			for (int i = e.RowIndex; i < end; i++)
			{
				DataGridViewRow dataGridViewRow = this.presetGrid.Rows[i];
				PresetItemHolder presetItemHolder = dataGridViewRow.DataBoundItem as PresetItemHolder;
				DataGridViewCell favoriteCell = dataGridViewRow.Cells[StringTable.G(57880)];
				if (presetItemHolder.Item.Favorite)
				{
					favoriteCell.Value = this.favoriteImages.Images[FavoriteOnImageIndex];
				}
				else
				{
					favoriteCell.Value = this.favoriteImages.Images[FavoriteOffImageIndex];
				}
				DataGridViewCell selectionCell = dataGridViewRow.Cells[StringTable.G(56676)];
				if (presetItemHolder.Item == this.selectedPreset)
				{
					selectionCell.Value = this.selectionImages.Images[SelectedImageIndex];
					this.selectedRow = dataGridViewRow;
					this.selectedCell = selectionCell;
					this.currentPresetLabel.Text = this.selectedPreset.PresetName;
				}
				else
				{
					selectionCell.Value = this.selectionImages.Images[UnselectedImageIndex];
				}
			}
		}

		/// <summary>
		/// Header clicks give RowIndex -1 and are ignored. A click in the favorite column flips the
		/// wrapped item's Favorite and swaps the icon. A click in the selection column moves the
		/// selected icon to this row, as SelectRow does. Clicks in the text columns change nothing.
		/// </summary>
		private void PresetGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex >= 0)
			{
				DataGridViewRow dataGridViewRow = this.presetGrid.Rows[e.RowIndex];
				PresetItemHolder presetItemHolder = dataGridViewRow.DataBoundItem as PresetItemHolder;
				DataGridViewColumn dataGridViewColumn = this.presetGrid.Columns[e.ColumnIndex];
				DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[dataGridViewColumn.Name];
				if (StringTable.G(57880) == dataGridViewColumn.Name)
				{
					// Changes the PresetItem itself, so the Favorites filter sees the new value on
					// the next refresh.
					presetItemHolder.Item.Favorite = !presetItemHolder.Item.Favorite;
					if (presetItemHolder.Item.Favorite)
					{
						dataGridViewCell.Value = this.favoriteImages.Images[FavoriteOnImageIndex];
						return;
					}
					dataGridViewCell.Value = this.favoriteImages.Images[FavoriteOffImageIndex];
					return;
				}
				else
				{
					if (StringTable.G(56676) == dataGridViewColumn.Name)
					{
						// Null until some row has matched selectedPreset, e.g. when that preset is
						// filtered out.
						if (this.selectedCell != null)
						{
							this.selectedCell.Value = this.selectionImages.Images[UnselectedImageIndex];
						}
						this.selectedPreset = presetItemHolder.Item;
						dataGridViewCell.Value = this.selectionImages.Images[SelectedImageIndex];
						this.selectedRow = dataGridViewRow;
						this.selectedCell = dataGridViewCell;
						this.currentPresetLabel.Text = this.selectedPreset.PresetName;
						return;
					}
				}
			}
		}

		private void AllRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshPresets();
		}

		private void FavoritesRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			this.RefreshPresets();
		}

		/// <summary>
		/// Builds previewVoice and previewName from whichever row is highlighted, so the preview
		/// speaks the highlighted row, not necessarily the selected one. Nothing happens when no
		/// row is highlighted.
		/// </summary>
		private void PresetGrid_SelectionChanged(object sender, EventArgs e)
		{
			if (this.presetGrid.SelectedRows.Count > 0)
			{
				PresetItemHolder presetItemHolder = this.presetGrid.SelectedRows[0].DataBoundItem as PresetItemHolder;
				PresetItem item = presetItemHolder.Item;
				this.previewVoice = new VoiceItem();
				this.previewName = presetItemHolder.Name;
				int productId = 0;
				// The licence query only runs for purchasable presets whose ProductID parses as an
				// integer; otherwise the name is spoken unchanged.
				if (presetItemHolder.Item.RequiresPurchase && int.TryParse(presetItemHolder.Item.ProductID, out productId))
				{
					string licenseText = null;
					int licenseValue = 0;
					WS previewLicenseStatus = JS.G(productId, ref licenseText, ref licenseValue);
					// Any status other than WS.Z appends a separator and the licence message to
					// the spoken name.
					if (previewLicenseStatus != WS.Z)
					{
						this.previewName = this.previewName + StringTable.G(2178) + Messages.VOICE_LICENSE_NAG;
					}
				}
				VoiceProfile voiceProfile = VoiceProfiles.Instance.GetProfile(this.actor.Id);
				// The pitch shift is the preset's pitch over the actor's base pitch; e.g.
				// TruePitch 180 with BasePitch 120 gives 1.5.
				this.previewVoice.PitchShift = item.TruePitch / voiceProfile.BasePitch;
				this.previewVoice.Timbre = VoiceTools.ComputeTimbre(voiceProfile.BasePitch, item.TruePitch);
				this.previewVoice.TimbreStrength = item.TimbreStength;
				if (item.Effects != null && item.Effects.Count > 0)
				{
					// Each post effect is wrapped in its own EffectItem in the preset's order, and
					// the EQ item is always added after them.
					foreach (PostEffect postEffect in item.Effects)
					{
						EffectItem effectItem = new EffectItem(postEffect.EffectsType.ToString(), LocalEffectType.None);
						effectItem.EffectsList.Add(postEffect);
						this.previewVoice.Effects.Add(effectItem);
					}
				}
				EffectItem eqItem = new EffectItem(StringTable.G(52343), LocalEffectType.None);
				eqItem.EQ = item.EQ;
				eqItem.Refresh();
				this.previewVoice.Effects.Add(eqItem);
				this.previewVoice.UpdateGlobalEQ();
				this.previewVoice.TDMode = item.TDMode;
				this.previewVoice.SpectralEnvelope = item.SpectralEnvelope;
			}
		}

		/// <summary>
		/// Replaces the empty header text of the two icon columns with a centred icon. The offset
		/// is half the spare space, so an 18-pixel-wide header with a 14-pixel icon draws it 2
		/// pixels in. Setting Handled stops the default header painting; all other cells paint
		/// normally.
		/// </summary>
		private void PresetGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex == -1)
			{
				DataGridViewColumn dataGridViewColumn = this.presetGrid.Columns[e.ColumnIndex];
				if (dataGridViewColumn.Name == StringTable.G(57880))
				{
					e.PaintBackground(e.ClipBounds, false);
					Image image = this.favoriteImages.Images[FavoriteOnImageIndex];
					Point location = e.CellBounds.Location;
					int width = (e.CellBounds.Width - image.Width) / 2;
					int height = (e.CellBounds.Height - image.Height) / 2;
					location.X += width;
					location.Y += height;
					this.favoriteImages.Draw(e.Graphics, location, FavoriteOnImageIndex);
					e.Handled = true;
					return;
				}
				else
				{
					if (dataGridViewColumn.Name == StringTable.G(56676))
					{
						e.PaintBackground(e.ClipBounds, false);
						Image image2 = this.selectionImages.Images[SelectedHeaderImageIndex];
						Point location2 = e.CellBounds.Location;
						int width2 = (e.CellBounds.Width - image2.Width) / 2;
						int height2 = (e.CellBounds.Height - image2.Height) / 2;
						location2.X += width2;
						location2.Y += height2;
						this.selectionImages.Draw(e.Graphics, location2, SelectedHeaderImageIndex);
						e.Handled = true;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Shows a hand cursor over the two clickable icon columns; CellMouseLeave restores the
		/// default cursor.
		/// </summary>
		private void PresetGrid_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewColumn dataGridViewColumn = this.presetGrid.Columns[e.ColumnIndex];
			if (StringTable.G(57880) == dataGridViewColumn.Name || StringTable.G(56676) == dataGridViewColumn.Name)
			{
				this.Cursor = Cursors.Hand;
			}
		}

		private void PresetGrid_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewColumn dataGridViewColumn = this.presetGrid.Columns[e.ColumnIndex];
			if (StringTable.G(57880) == dataGridViewColumn.Name || StringTable.G(56676) == dataGridViewColumn.Name)
			{
				this.Cursor = Cursors.Default;
			}
		}

		private void SelectButton_Click(object sender, EventArgs e)
		{
			if (this.presetGrid.SelectedRows.Count > 0)
			{
				DataGridViewRow row = this.presetGrid.SelectedRows[0];
				this.SelectRow(row);
			}
		}

		/// <summary>
		/// Shared by the Select button, the context menu and the space key. It does the same as a
		/// click in the selection column, for the given row.
		/// </summary>
		private void SelectRow(DataGridViewRow row)
		{
			PresetItemHolder presetItemHolder = row.DataBoundItem as PresetItemHolder;
			DataGridViewCell dataGridViewCell = row.Cells[StringTable.G(56676)];
			if (this.selectedCell != null)
			{
				this.selectedCell.Value = this.selectionImages.Images[UnselectedImageIndex];
			}
			this.selectedPreset = presetItemHolder.Item;
			dataGridViewCell.Value = this.selectionImages.Images[SelectedImageIndex];
			this.selectedRow = row;
			this.selectedCell = dataGridViewCell;
			this.currentPresetLabel.Text = this.selectedPreset.PresetName;
		}

		private void FilterTextBox_TextChanged(object sender, EventArgs e)
		{
			this.RefreshPresets();
		}

		private void SelectMenuItem_Click(object sender, EventArgs e)
		{
			if (this.presetGrid.SelectedRows.Count > 0)
			{
				DataGridViewRow row = this.presetGrid.SelectedRows[0];
				this.SelectRow(row);
			}
		}

		/// <summary>
		/// Toggles the highlighted row's favorite flag and icon, like a click in the favorite
		/// column.
		/// </summary>
		private void ToggleFavoriteMenuItem_Click(object sender, EventArgs e)
		{
			if (this.presetGrid.SelectedRows.Count > 0)
			{
				DataGridViewRow dataGridViewRow = this.presetGrid.SelectedRows[0];
				PresetItemHolder presetItemHolder = dataGridViewRow.DataBoundItem as PresetItemHolder;
				presetItemHolder.Item.Favorite = !presetItemHolder.Item.Favorite;
				DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[StringTable.G(57880)];
				if (presetItemHolder.Item.Favorite)
				{
					dataGridViewCell.Value = this.favoriteImages.Images[FavoriteOnImageIndex];
					return;
				}
				dataGridViewCell.Value = this.favoriteImages.Images[FavoriteOffImageIndex];
			}
		}

		private void PresetGrid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
		}

		/// <summary>
		/// Works as a toggle: a running preview thread is stopped, otherwise a new one is started.
		/// </summary>
		private void PreviewButton_Click(object sender, EventArgs e)
		{
			if (this.previewThread != null)
			{
				this.StopPreview();
				return;
			}
			this.StartPreview();
		}

		/// <summary>
		/// Clears stopRequested before the thread starts, so an earlier stop does not end the new
		/// loop at once, and shows the Stop text. The thread runs at below-normal priority.
		/// </summary>
		private void StartPreview()
		{
			if (this.previewThread != null)
			{
				this.StopPreview();
				return;
			}
			this.stopRequested = false;
			this.previewButton.Text = Messages.STOP;
			this.previewThread = new Thread(new ThreadStart(this.PreviewThreadProc));
			this.previewThread.Priority = ThreadPriority.BelowNormal;
			this.previewThread.Start();
		}

		/// <summary>
		/// Runs on the UI thread. Interrupt wakes the thread out of Thread.Sleep with
		/// ThreadInterruptedException, and Join blocks until its finally block has released the
		/// engine and the buffer. When previewThread is already null, only the button text is
		/// reset.
		/// </summary>
		private void StopPreview()
		{
			this.stopRequested = true;
			if (this.previewThread != null)
			{
				this.previewThread.Interrupt();
				this.previewThread.Join();
				this.previewThread = null;
			}
			this.previewButton.Text = Messages.PREVIEW;
		}

		/// <summary>
		/// Runs on the preview thread and loops until stopRequested. Each pass selects the actor's
		/// installed voice, passes previewVoice's pitch, timbre, effects, global EQ and spectral
		/// envelope to voiceEngine calls, and synthesizes the test sentence to memory. It then
		/// converts the sound, trims trailing silence, copies it into a pinned buffer handed to the
		/// engine and waits out its playing time. Highlighting another row while it runs changes
		/// the next pass.
		/// </summary>
		private void PreviewThreadProc()
		{
			SpeechSynthesizer speechSynthesizer = null;
			try
			{
				// The engine setup runs only when voiceEngine.a_ is false; that path may also set
				// engineNeedsStart.
				if (!this.voiceEngine.a_)
				{
					this.InitializeEngine();
				}
				speechSynthesizer = new SpeechSynthesizer();
				while (!this.stopRequested)
				{
					VoiceInfo voiceInfo = VoiceTools.FindInstalledVoice(speechSynthesizer, this.actor.Id);
					speechSynthesizer.SelectVoice(voiceInfo.Name);
					speechSynthesizer.Volume = 50;
					speechSynthesizer.Rate = 0;
					if (this.voiceEngine != null)
					{
						this.voiceEngine.G(this.previewVoice.PitchShift);
						this.voiceEngine.O(this.previewVoice.Timbre, this.previewVoice.TimbreStrength);
						this.voiceEngine.J();
						foreach (EffectItem effectItem in this.previewVoice.Effects)
						{
							// stopRequested is checked for each effect, so a stop during setup
							// skips the remaining effects, although the pass still goes on to
							// synthesize.
							if (this.stopRequested)
							{
								break;
							}
							foreach (PostEffect postEffect in effectItem.EffectsList)
							{
								if (this.stopRequested)
								{
									break;
								}
								this.voiceEngine.G(postEffect);
							}
						}
						this.previewVoice.UpdateGlobalEQ();
						this.voiceEngine.G(this.previewVoice.GlobalEQ);
						this.voiceEngine.Z(this.previewVoice.SpectralEnvelope);
					}
					using (MemoryStream memoryStream = new MemoryStream())
					{
						speechSynthesizer.SetOutputToWaveStream(memoryStream);
						string speakText = Pronunciations.Dictionary.CreateSsml(string.Format(Messages.TEST_PRESET, this.previewName), voiceInfo.Culture.Name);
						speechSynthesizer.SpeakSsml(speakText);
						// Rewinds the stream the synthesizer wrote to, so the conversion reads it
						// from the start.
						memoryStream.Seek(0L, SeekOrigin.Begin);
						using (MemoryStream convertedStream = VoiceTools.ConvertToPcm(1, memoryStream))
						{
							convertedStream.Seek(0L, SeekOrigin.Begin);
							byte[] samples = convertedStream.ToArray();
							int start = 0;
							int length = samples.Length;
							// Scans back to the last nonzero byte and keeps a tail after it: 22050
							// bytes for sounds under 88100 bytes, otherwise 11025, capped at the
							// array size. E.g. 60000 bytes whose last nonzero byte is at 50000
							// give min(72050, 60000) = 60000. If every byte is zero, length stays
							// the full size.
							for (int i = samples.Length - 1; i >= 0; i--)
							{
								if (samples[i] != 0)
								{
									int tail = 11025;
									if (samples.Length < 88100)
									{
										tail = 22050;
									}
									length = i + tail;
									length = Math.Min(length, samples.Length);
									break;
								}
							}
							// Playing time is length divided by 44100 per second; e.g. length
							// 60000 gives 1360 ms.
							int remainingMs = (int)((double)length / 44100.0 * 1000.0);
							this.previewBuffer = new byte[length * 2];
							int offset = 0;
							// Each two-byte frame is written twice in a row, four bytes per source
							// frame, so length / 2 frames fill the length * 2 byte buffer exactly;
							// e.g. source bytes A B become A B A B.
							for (int j = start; j < length / 2; j++)
							{
								this.previewBuffer[offset] = samples[j * 2];
								this.previewBuffer[offset + 2] = this.previewBuffer[offset];
								offset++;
								this.previewBuffer[offset] = samples[j * 2 + 1];
								this.previewBuffer[offset + 2] = this.previewBuffer[offset];
								offset += 3;
							}
							// The handle from the previous pass is freed before the new buffer is
							// pinned, so only one buffer stays pinned.
							if (this.previewBufferHandle.IsAllocated)
							{
								this.previewBufferHandle.Free();
							}
							this.previewBufferHandle = GCHandle.Alloc(this.previewBuffer, GCHandleType.Pinned);
							this.voiceEngine.G(this.previewBufferHandle.AddrOfPinnedObject(), length * 2);
							// On the first pass after a successful setup, Z() is called and the
							// wait is skipped, so the loop runs another pass at once. Later passes
							// sleep in 20 ms steps until the playing time is used up or a stop is
							// requested.
							if (this.engineNeedsStart && !this.voiceEngine.a_)
							{
								this.voiceEngine.Z();
								this.engineNeedsStart = false;
							}
							else
							{
								while (remainingMs > 0)
								{
									if (this.stopRequested)
									{
										break;
									}
									Thread.Sleep(20);
									remainingMs -= 20;
								}
							}
						}
					}
				}
			}
			catch (ThreadInterruptedException)
			{
			}
			finally
			{
				// Runs on a normal exit and on an interrupt. It releases the engine, unpins the
				// buffer and disposes the synthesizer before PreviewFinished is raised.
				this.ReleaseEngine();
				if (this.previewBufferHandle.IsAllocated)
				{
					this.previewBufferHandle.Free();
				}
				if (speechSynthesizer != null)
				{
					speechSynthesizer.Dispose();
				}
			}
			// Raised on this worker thread after cleanup; Form_PreviewFinished moves the handling
			// to the UI thread.
			this.OnPreviewFinished(this);
		}

		/// <summary>
		/// Marshals onto the UI thread with BeginInvoke rather than Invoke. StopPreview may be
		/// blocked in Join waiting for this very thread, so a synchronous Invoke would then wait
		/// forever. The queued call runs StopPreview again; by then previewThread is usually null,
		/// so it mostly resets the button text.
		/// </summary>
		private void Form_PreviewFinished(object sender)
		{
			if (base.InvokeRequired)
			{
				PresetSelectionForm.PreviewFinishedHandler handler = new PresetSelectionForm.PreviewFinishedHandler(this.Form_PreviewFinished);
				base.BeginInvoke(handler, new object[]
				{
					sender
				});
				return;
			}
			this.StopPreview();
		}

		/// <summary>
		/// Called from the preview thread. It fills the settings object with fixed values and a
		/// 2048-entry window of ones, matching FrameSize. The settings are applied and
		/// engineNeedsStart is set only when voiceEngine.G, given UO.G's result for the output
		/// device setting, the bit depth, 1 and the sample rate, returns true. Exceptions are shown
		/// in a message box and the preview continues.
		/// </summary>
		private void InitializeEngine()
		{
			if (this.voiceEngine != null)
			{
				try
				{
					string packPath = UO.G(UserSettings.Default.OutputDevice);
					OO engineSettings = new OO();
					engineSettings.G = 1f;
					engineSettings.FrameSize = 2048;
					engineSettings.Z = 4;
					engineSettings.Offset = 0f;
					engineSettings.U = 1f;
					engineSettings.HopSize = 1024;
					engineSettings.J = 10;
					engineSettings.Enabled = true;
					engineSettings.K = 0;
					engineSettings.Normalize = false;
					engineSettings.Mono = false;
					engineSettings.Threshold = 60f;
					engineSettings.S = 0f;
					float[] weights = new float[2048];
					for (int i = 0; i < 2048; i++)
					{
						weights[i] = 1f;
					}
					engineSettings.Window = weights;
					engineSettings.UseWindow = true;
					if (this.voiceEngine.G(packPath, UserSettings.Default.BitsPerSample, 1, (int)UserSettings.Default.SampleRate))
					{
						this.voiceEngine.G(engineSettings);
						this.engineNeedsStart = true;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
		}

		/// <summary>
		/// Called from the preview thread's finally on every exit from the loop, whether or not
		/// InitializeEngine ran in that thread.
		/// </summary>
		private void ReleaseEngine()
		{
			if (this.voiceEngine != null)
			{
				this.voiceEngine.S();
			}
		}

		/// <summary>
		/// Stops and joins the preview thread, so it does not keep using the engine after the
		/// dialog closes.
		/// </summary>
		private void PresetSelectionForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.StopPreview();
		}

		private void PresetSelectionForm_HelpRequested(object sender, HelpEventArgs e)
		{
			LinkOpener.OpenHelp(this, StringTable.G(909));
		}

		/// <summary>
		/// Pressing Space while a cell in the selection column is current makes the highlighted row
		/// the selected preset, like the Select button.
		/// </summary>
		private void PresetGrid_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == ' ' && this.presetGrid.SelectedCells.Count > 0 && this.presetGrid.SelectedRows.Count > 0)
			{
				DataGridViewCell dataGridViewCell = this.presetGrid.SelectedCells[0];
				if (dataGridViewCell.OwningColumn.Name == StringTable.G(56676))
				{
					this.SelectButton_Click(this, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Unsubscribes Form_PreviewFinished before releasing the components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.PreviewFinished -= new PresetSelectionForm.PreviewFinishedHandler(this.Form_PreviewFinished);
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: OK and Cancel carry DialogResult values and are the form's accept and
		/// cancel buttons, so either one closes the dialog. The grid is read-only, full-row and
		/// single-select, and its events are wired to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PresetSelectionForm));
			this.cancelButton = new Button();
			this.okButton = new Button();
			this.showLabel = new Label();
			this.allRadioButton = new RadioButton();
			this.filterLabel = new Label();
			this.filterTextBox = new TextBox();
			this.separatorGroupBox = new GroupBox();
			this.favoritesRadioButton = new RadioButton();
			this.currentPresetCaptionLabel = new Label();
			this.currentPresetLabel = new Label();
			this.presetGrid = new DataGridView();
			this.gridContextMenu = new ContextMenuStrip(this.components);
			this.selectMenuItem = new ToolStripMenuItem();
			this.toggleFavoriteMenuItem = new ToolStripMenuItem();
			this.favoriteImages = new ImageList(this.components);
			this.selectionImages = new ImageList(this.components);
			this.selectButton = new Button();
			this.previewButton = new Button();
			this.headerPanel = new Panel();
			((ISupportInitialize)this.presetGrid).BeginInit();
			this.gridContextMenu.SuspendLayout();
			this.headerPanel.SuspendLayout();
			base.SuspendLayout();
			this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.FlatStyle = FlatStyle.System;
			this.cancelButton.Location = new Point(334, 273);
			this.cancelButton.Name = StringTable.G(2435);
			this.cancelButton.Size = new Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = StringTable.G(2454);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.FlatStyle = FlatStyle.System;
			this.okButton.Location = new Point(253, 273);
			this.okButton.Name = StringTable.G(1028);
			this.okButton.Size = new Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = StringTable.G(1039);
			this.okButton.UseVisualStyleBackColor = true;
			this.showLabel.AutoSize = true;
			this.showLabel.FlatStyle = FlatStyle.System;
			this.showLabel.Location = new Point(12, 52);
			this.showLabel.Name = StringTable.G(3140);
			this.showLabel.Size = new Size(37, 13);
			this.showLabel.TabIndex = 4;
			this.showLabel.Text = StringTable.G(57911);
			this.allRadioButton.AutoSize = true;
			this.allRadioButton.Checked = true;
			this.allRadioButton.FlatStyle = FlatStyle.System;
			this.allRadioButton.Location = new Point(55, 50);
			this.allRadioButton.Name = StringTable.G(57922);
			this.allRadioButton.Size = new Size(42, 18);
			this.allRadioButton.TabIndex = 5;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Text = StringTable.G(57939);
			this.allRadioButton.UseVisualStyleBackColor = true;
			this.allRadioButton.CheckedChanged += new EventHandler(this.AllRadioButton_CheckedChanged);
			this.filterLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.filterLabel.AutoSize = true;
			this.filterLabel.FlatStyle = FlatStyle.System;
			this.filterLabel.Location = new Point(12, 238);
			this.filterLabel.Name = StringTable.G(57946);
			this.filterLabel.Size = new Size(44, 13);
			this.filterLabel.TabIndex = 7;
			this.filterLabel.Text = StringTable.G(57965);
			this.filterTextBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.filterTextBox.Location = new Point(64, 235);
			this.filterTextBox.Name = StringTable.G(57980);
			this.filterTextBox.Size = new Size(345, 20);
			this.filterTextBox.TabIndex = 8;
			this.filterTextBox.TextChanged += new EventHandler(this.FilterTextBox_TextChanged);
			this.separatorGroupBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.separatorGroupBox.Location = new Point(15, 257);
			this.separatorGroupBox.Name = StringTable.G(22923);
			this.separatorGroupBox.Size = new Size(394, 8);
			this.separatorGroupBox.TabIndex = 10;
			this.separatorGroupBox.TabStop = false;
			this.favoritesRadioButton.AutoSize = true;
			this.favoritesRadioButton.FlatStyle = FlatStyle.System;
			this.favoritesRadioButton.Location = new Point(106, 50);
			this.favoritesRadioButton.Name = StringTable.G(58007);
			this.favoritesRadioButton.Size = new Size(74, 18);
			this.favoritesRadioButton.TabIndex = 11;
			this.favoritesRadioButton.Text = StringTable.G(58036);
			this.favoritesRadioButton.UseVisualStyleBackColor = true;
			this.favoritesRadioButton.CheckedChanged += new EventHandler(this.FavoritesRadioButton_CheckedChanged);
			this.currentPresetCaptionLabel.AutoSize = true;
			this.currentPresetCaptionLabel.FlatStyle = FlatStyle.System;
			this.currentPresetCaptionLabel.Font = new Font(StringTable.G(1256), 11f, FontStyle.Italic | FontStyle.Bold, GraphicsUnit.Point, 0);
			this.currentPresetCaptionLabel.ForeColor = Color.White;
			this.currentPresetCaptionLabel.Location = new Point(6, 9);
			this.currentPresetCaptionLabel.Name = StringTable.G(58055);
			this.currentPresetCaptionLabel.Size = new Size(153, 20);
			this.currentPresetCaptionLabel.TabIndex = 13;
			this.currentPresetCaptionLabel.Text = StringTable.G(58094);
			this.currentPresetLabel.AutoSize = true;
			this.currentPresetLabel.FlatStyle = FlatStyle.System;
			this.currentPresetLabel.Font = new Font(StringTable.G(1256), 11f, FontStyle.Italic | FontStyle.Bold, GraphicsUnit.Point, 0);
			this.currentPresetLabel.ForeColor = Color.White;
			this.currentPresetLabel.Location = new Point(153, 9);
			this.currentPresetLabel.Name = StringTable.G(58133);
			this.currentPresetLabel.Size = new Size(126, 20);
			this.currentPresetLabel.TabIndex = 14;
			this.currentPresetLabel.Text = StringTable.G(58176);
			this.presetGrid.AllowUserToAddRows = false;
			this.presetGrid.AllowUserToDeleteRows = false;
			this.presetGrid.AllowUserToResizeColumns = false;
			this.presetGrid.AllowUserToResizeRows = false;
			dataGridViewCellStyle.BackColor = Color.Ivory;
			dataGridViewCellStyle.SelectionBackColor = Color.LightSkyBlue;
			this.presetGrid.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
			this.presetGrid.Anchor = (AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Left);
			this.presetGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.presetGrid.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			this.presetGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.presetGrid.ContextMenuStrip = this.gridContextMenu;
			this.presetGrid.GridColor = Color.Gainsboro;
			this.presetGrid.Location = new Point(15, 76);
			this.presetGrid.MultiSelect = false;
			this.presetGrid.Name = StringTable.G(1044);
			this.presetGrid.ReadOnly = true;
			this.presetGrid.RowHeadersVisible = false;
			dataGridViewCellStyle2.BackColor = Color.Ivory;
			dataGridViewCellStyle2.SelectionBackColor = Color.LightSkyBlue;
			this.presetGrid.RowsDefaultCellStyle = dataGridViewCellStyle2;
			this.presetGrid.ScrollBars = ScrollBars.Vertical;
			this.presetGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.presetGrid.Size = new Size(394, 153);
			this.presetGrid.TabIndex = 15;
			this.presetGrid.CellMouseLeave += new DataGridViewCellEventHandler(this.PresetGrid_CellMouseLeave);
			this.presetGrid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.PresetGrid_ColumnHeaderMouseClick);
			this.presetGrid.CellPainting += new DataGridViewCellPaintingEventHandler(this.PresetGrid_CellPainting);
			this.presetGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(this.PresetGrid_RowsAdded);
			this.presetGrid.CellMouseEnter += new DataGridViewCellEventHandler(this.PresetGrid_CellMouseEnter);
			this.presetGrid.SelectionChanged += new EventHandler(this.PresetGrid_SelectionChanged);
			this.presetGrid.KeyPress += new KeyPressEventHandler(this.PresetGrid_KeyPress);
			this.presetGrid.CellContentClick += new DataGridViewCellEventHandler(this.PresetGrid_CellContentClick);
			this.gridContextMenu.Items.AddRange(new ToolStripItem[]
			{
				this.selectMenuItem,
				this.toggleFavoriteMenuItem
			});
			this.gridContextMenu.Name = StringTable.G(32315);
			this.gridContextMenu.Size = new Size(150, 48);
			this.selectMenuItem.Name = StringTable.G(58209);
			this.selectMenuItem.Size = new Size(149, 22);
			this.selectMenuItem.Text = StringTable.G(58266);
			this.selectMenuItem.Click += new EventHandler(this.SelectMenuItem_Click);
			this.toggleFavoriteMenuItem.Name = StringTable.G(58293);
			this.toggleFavoriteMenuItem.Size = new Size(149, 22);
			this.toggleFavoriteMenuItem.Text = StringTable.G(58356);
			this.toggleFavoriteMenuItem.Click += new EventHandler(this.ToggleFavoriteMenuItem_Click);
			this.favoriteImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.G(58389));
			this.favoriteImages.TransparentColor = Color.Transparent;
			this.favoriteImages.Images.SetKeyName(0, StringTable.G(58448));
			this.favoriteImages.Images.SetKeyName(1, StringTable.G(58481));
			this.selectionImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.G(57236));
			this.selectionImages.TransparentColor = Color.Transparent;
			this.selectionImages.Images.SetKeyName(0, StringTable.G(58510));
			this.selectionImages.Images.SetKeyName(1, StringTable.G(1219));
			this.selectionImages.Images.SetKeyName(2, StringTable.G(57328));
			this.selectButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.selectButton.FlatStyle = FlatStyle.System;
			this.selectButton.Location = new Point(310, 47);
			this.selectButton.Name = StringTable.G(58545);
			this.selectButton.Size = new Size(99, 23);
			this.selectButton.TabIndex = 16;
			this.selectButton.Text = StringTable.G(58576);
			this.selectButton.UseVisualStyleBackColor = true;
			this.selectButton.Click += new EventHandler(this.SelectButton_Click);
			this.previewButton.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
			this.previewButton.FlatStyle = FlatStyle.System;
			this.previewButton.Location = new Point(205, 47);
			this.previewButton.Name = StringTable.G(34525);
			this.previewButton.Size = new Size(99, 23);
			this.previewButton.TabIndex = 17;
			this.previewButton.Text = StringTable.G(34552);
			this.previewButton.UseVisualStyleBackColor = true;
			this.previewButton.Click += new EventHandler(this.PreviewButton_Click);
			this.headerPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.headerPanel.BackColor = Color.LightSlateGray;
			this.headerPanel.Controls.Add(this.currentPresetLabel);
			this.headerPanel.Controls.Add(this.currentPresetCaptionLabel);
			this.headerPanel.Location = new Point(15, 7);
			this.headerPanel.Name = StringTable.G(1325);
			this.headerPanel.Size = new Size(394, 34);
			this.headerPanel.TabIndex = 18;
			base.AcceptButton = this.okButton;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.CancelButton = this.cancelButton;
			base.ClientSize = new Size(421, 308);
			base.Controls.Add(this.headerPanel);
			base.Controls.Add(this.previewButton);
			base.Controls.Add(this.selectButton);
			base.Controls.Add(this.presetGrid);
			base.Controls.Add(this.favoritesRadioButton);
			base.Controls.Add(this.separatorGroupBox);
			base.Controls.Add(this.filterTextBox);
			base.Controls.Add(this.filterLabel);
			base.Controls.Add(this.allRadioButton);
			base.Controls.Add(this.showLabel);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.cancelButton);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.MinimumSize = new Size(420, 320);
			base.Name = StringTable.G(58601);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			base.SizeGripStyle = SizeGripStyle.Hide;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.G(58626);
			base.FormClosing += new FormClosingEventHandler(this.PresetSelectionForm_FormClosing);
			base.HelpRequested += new HelpEventHandler(this.PresetSelectionForm_HelpRequested);
			base.Load += new EventHandler(this.PresetSelectionForm_Load);
			((ISupportInitialize)this.presetGrid).EndInit();
			this.gridContextMenu.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			this.headerPanel.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
