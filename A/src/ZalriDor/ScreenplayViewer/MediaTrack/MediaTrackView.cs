using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using A;

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
	/// <summary>
	/// The media track beside the script editor: the project's media tracks side by side, one
	/// column each, every item drawn through its DrawItem over the editor lines its script text
	/// lies on, scrolled with the editor (Zoom times the editor's line height per line). A new
	/// item goes to the first track holding items of its kind (pictures, sounds, voice-overs), the
	/// cues to the first track. It answers the hub's media requests.
	/// </summary>
	public class MediaTrackView : UserControl
	{
		private const int ColumnWidth = 45;
		private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

		private List<MediaTrack> _tracks = new List<MediaTrack>();
		private double _zoom = 1.0;
		private int _lineHeight;
		private int _scrollOffset;
		private bool _isRTBEditMode;
		private int _playLoc = -1;
		private MediaItem _selected;
		private Dictionary<string, Image> _images = new Dictionary<string, Image>();

		public MediaTrackView()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw, true);
			_lineHeight = Font.Height;
			ScriptController.Current.ThumbnailRequested += OnThumbnailRequested;
			ScriptController.Current.MediaItemsInRangeRequested += OnItemsInRangeRequested;
			ScriptController.Current.MediaItemsRemoveRequested += OnItemsRemoveRequested;
			ScriptController.Current.MediaItemsAddRequested += OnItemsAddRequested;
			ScriptController.Current.MediaFileAddRequested += OnFileAddRequested;
			ScriptController.Current.MediaItemRemoveRequested += OnItemRemoveRequested;
			ScriptController.Current.ImageItemsRemoveRequested += OnImageItemsRemoveRequested;
			ScriptController.Current.ImageItemAddRequested += OnImageItemAddRequested;
			ScriptController.Current.TrackWidthRequested += OnTrackWidthRequested;
			ScriptController.Current.MediaChanged += OnMediaChanged;
			ScriptController.Current.LocationChanged += OnLocationChanged;
			ScriptController.Current.PositionTimerTick += OnPositionTimerTick;
			ScriptController.Current.EditorScrolled += OnEditorScrolled;
		}

		/// <summary>
		/// The track fills its panel right of the grip strip, however the window scaled the two;
		/// its anchors keep it so.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			SetBounds(Left, 0, Parent.ClientSize.Width - Left, Parent.ClientSize.Height);
		}

		public List<MediaTrack> Tracks
		{
			get { return _tracks; }
		}

		/// <summary>
		/// Set while the script editor is in editing mode: the items may not match the text then,
		/// so the track is shown dimmed.
		/// </summary>
		public bool IsRTBEditMode
		{
			get { return _isRTBEditMode; }
			set { _isRTBEditMode = value; Invalidate(); }
		}

		/// <summary>
		/// How many times the editor's line height a line is drawn: at 1 the track lines up with
		/// the editor.
		/// </summary>
		public double Zoom
		{
			get { return _zoom; }
			set { _zoom = value; Invalidate(); }
		}

		/// <summary>
		/// The item last clicked on the track, or null.
		/// </summary>
		public MediaItem SelectedItem
		{
			get { return _selected; }
		}

		/// <summary>
		/// The y position of a line location: scrollScale pixels per line, less the scroll
		/// offset.
		/// </summary>
		public static int DisplayLocFromLineLoc(float lineLoc, double scrollScale, int scrollOffset)
		{
			return (int)(lineLoc * scrollScale) - scrollOffset;
		}

		public void LoadTracks(List<MediaTrack> tracks)
		{
			_tracks = tracks;
			_selected = null;
			_images.Clear();
			Refresh();
		}

		public void Clear()
		{
			_tracks = new List<MediaTrack>();
			_playLoc = -1;
			_selected = null;
			_images.Clear();
			Refresh();
		}

		/// <summary>
		/// Puts a picture or sound file on the script lines from the one holding charStart to the
		/// one holding charEnd, or on the whole script item those lines lie in, as the cast row and
		/// the recorder give their media, as a step Undo takes back, and returns the new item,
		/// which is then the selected one.
		/// </summary>
		public MediaItem ImportFile(string fileName, int charStart, int charEnd)
		{
			string text = ScriptText();
			int start = LineStart(text, charStart);
			int end = LineEnd(text, charEnd);
			BaseScriptItem scriptItem = ScriptController.Current.RaiseItemAtRequested(this, start, false, false);
			if (scriptItem != null && scriptItem.AbsoluteStart <= start && end <= scriptItem.AbsoluteEnd)
			{
				start = scriptItem.AbsoluteStart;
				end = scriptItem.AbsoluteEnd;
			}
			MediaItem item = OnFileAddRequested(this, fileName, false, start, end);
			PushUndo(Messages.IMPORT_MEDIA, TrackOf(item), null, item.Clone());
			_selected = item;
			Invalidate();
			return item;
		}

		/// <summary>
		/// Takes the selected item off the track, as a step Undo takes back.
		/// </summary>
		public void DeleteSelected()
		{
			MediaTrack track = TrackOf(_selected);
			track.MediaItems.Remove(_selected);
			PushUndo(Messages.DELETE_MEDIA, track, _selected.Clone(), null);
			_selected = null;
			Refresh();
		}

		/// <summary>
		/// Moves the selected item to the script lines one line down (or up), as many as it
		/// covered, as a step Undo takes back. The item on the first or last line stays.
		/// </summary>
		public void MoveSelected(bool down)
		{
			string text = ScriptText();
			int first = LineStart(text, _selected.CharStart);
			int last = LineEnd(text, Math.Max(_selected.CharStart, _selected.CharEnd - 1));
			if (down ? last >= text.Length : first == 0)
			{
				return;
			}
			MediaItem before = _selected.Clone();
			_selected.CharStart = down ? LineEnd(text, first) + 1 : LineStart(text, first - 1);
			_selected.CharEnd = down ? LineEnd(text, last + 1) : LineStart(text, last) - 1;
			PushUndo(Messages.MOVE_MEDIA, TrackOf(_selected), before, _selected.Clone());
			ScriptController.Current.RaiseSelectRangeRequested(this, _selected.CharStart, _selected.CharEnd - _selected.CharStart, true);
			Refresh();
		}

		/// <summary>
		/// Sets a cue on the script line holding charLoc.
		/// </summary>
		public void SetCue(int charLoc)
		{
			int line = LineStart(ScriptText(), charLoc);
			if (_tracks.Count == 0)
			{
				_tracks.Add(new MediaTrack());
			}
			if (!_tracks[0].Cues.Contains(line))
			{
				_tracks[0].Cues.Add(line);
				_tracks[0].Cues.Sort();
				ScriptController.Current.SetModified(this, true);
				Invalidate();
			}
		}

		/// <summary>
		/// Removes the cue of the script line holding charLoc.
		/// </summary>
		public void RemoveCue(int charLoc)
		{
			if (HasCue(charLoc))
			{
				_tracks[0].Cues.Remove(LineStart(ScriptText(), charLoc));
				ScriptController.Current.SetModified(this, true);
				Invalidate();
			}
		}

		public bool HasCue(int charLoc)
		{
			return _tracks.Count > 0 && _tracks[0].Cues.Contains(LineStart(ScriptText(), charLoc));
		}

		/// <summary>
		/// The first cue below the script line holding charLoc (after the last one, the first
		/// one), or -1 when no cue is set.
		/// </summary>
		public int NextCue(int charLoc)
		{
			if (_tracks.Count == 0 || _tracks[0].Cues.Count == 0)
			{
				return -1;
			}
			int line = LineStart(ScriptText(), charLoc);
			int next = _tracks[0].Cues.FindIndex(delegate(int cue) { return cue > line; });
			return _tracks[0].Cues[Math.Max(0, next)];
		}

		/// <summary>
		/// Puts a picture on the characters from charStart to charEnd for the character (or other
		/// owner) id.
		/// </summary>
		public MediaItem AddImageItem(Guid id, string fileName, bool projectFile, int charStart, int charEnd)
		{
			ImageMediaItem item = new ImageMediaItem();
			item.GlobalID = id;
			item.MediaFile = fileName;
			item.ProjectFile = projectFile;
			item.CharStart = charStart;
			item.CharEnd = charEnd;
			Add(item);
			return item;
		}

		public override void Refresh()
		{
			AutoScrollMinSize = new Size(Math.Max(1, _tracks.Count) * ColumnWidth, 0);
			base.Refresh();
		}

		/// <summary>
		/// Draws the items on the lines in view, the selected one framed, the cues as marks and
		/// the place playback reached as a red line.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			double scale = _lineHeight * _zoom;
			int offset = (int)(_scrollOffset * _zoom);
			int first = ScriptController.Current.LineToChar(this, LineAt(0));
			int last = ScriptController.Current.LineToChar(this, LineAt(Height) + 1);
			for (int t = 0; t < _tracks.Count; t++)
			{
				Rectangle column = new Rectangle(AutoScrollPosition.X + t * ColumnWidth, 0, ColumnWidth, Height);
				foreach (MediaItem item in _tracks[t].MediaItems)
				{
					if (item.CharEnd >= first && item.CharStart <= last)
					{
						LayOut(item);
						item.DrawItem(e.Graphics, column, scale, offset);
						if (item == _selected)
						{
							int top = DisplayLocFromLineLoc(item.StartLoc, scale, offset);
							using (Pen frame = new Pen(Color.Yellow, 2))
							{
								e.Graphics.DrawRectangle(frame, column.Left + 1, top + 1, ColumnWidth - 2, DisplayLocFromLineLoc(item.EndLoc, scale, offset) - top - 2);
							}
						}
					}
				}
			}
			if (_tracks.Count > 0)
			{
				foreach (int cue in _tracks[0].Cues)
				{
					int y = DisplayLocFromLineLoc(ScriptController.Current.CharToLine(this, cue), scale, offset);
					e.Graphics.FillPolygon(Brushes.Orange, new Point[] { new Point(0, y - 5), new Point(8, y), new Point(0, y + 5) });
					e.Graphics.DrawLine(Pens.Orange, 0, y, Width, y);
				}
			}
			if (_playLoc >= 0)
			{
				int y = DisplayLocFromLineLoc(ScriptController.Current.CharToLine(this, _playLoc), scale, offset);
				e.Graphics.DrawLine(Pens.Red, 0, y, Width, y);
			}
			if (_isRTBEditMode)
			{
				using (SolidBrush dim = new SolidBrush(Color.FromArgb(128, BackColor)))
				{
					e.Graphics.FillRectangle(dim, ClientRectangle);
				}
			}
		}

		/// <summary>
		/// A click selects the item under the mouse and its script text in the editor; a click
		/// beside the items puts the editor's caret on that line.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			float line = LineAt(e.Y);
			int column = (e.X - AutoScrollPosition.X) / ColumnWidth;
			_selected = null;
			if (column < _tracks.Count)
			{
				foreach (MediaItem item in _tracks[column].MediaItems)
				{
					if (item.StartLoc <= line && line < item.EndLoc)
					{
						_selected = item;
					}
				}
			}
			if (_selected != null)
			{
				ScriptController.Current.RaiseSelectRangeRequested(this, _selected.CharStart, _selected.CharEnd - _selected.CharStart, true);
			}
			else
			{
				ScriptController.Current.RaiseSelectRangeRequested(this, ScriptController.Current.LineToChar(this, line), 0, true);
			}
			Invalidate();
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// A file dropped on the track is imported onto the script line it was dropped on.
		/// </summary>
		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
			int charLoc = ScriptController.Current.LineToChar(this, LineAt(PointToClient(new Point(e.X, e.Y)).Y));
			ImportFile(files[0], charLoc, charLoc);
		}

		/// <summary>
		/// The editor line at the track's y position.
		/// </summary>
		private float LineAt(int y)
		{
			return (float)((y + (int)(_scrollOffset * _zoom)) / (_lineHeight * _zoom));
		}

		/// <summary>
		/// Gives the item the editor lines its script text lies on now: from the line of its first
		/// character to the one below the line of its last.
		/// </summary>
		private void LayOut(MediaItem item)
		{
			float start = ScriptController.Current.CharToLine(this, item.CharStart);
			float end = ScriptController.Current.CharToLine(this, Math.Max(item.CharStart, item.CharEnd - 1)) + 1;
			if (start != item.StartLoc || end != item.EndLoc)
			{
				item.StartLoc = start;
				item.EndLoc = end;
			}
		}

		private string ScriptText()
		{
			return ScriptController.Current.RaiseTextRequested(this, 0, int.MaxValue);
		}

		/// <summary>
		/// The start of the line of text that holds loc.
		/// </summary>
		private static int LineStart(string text, int loc)
		{
			return text.Substring(0, Math.Min(loc, text.Length)).LastIndexOf('\n') + 1;
		}

		/// <summary>
		/// Where the line of text that holds loc ends: its line break, or the end of the text.
		/// </summary>
		private static int LineEnd(string text, int loc)
		{
			int end = text.IndexOf('\n', Math.Min(loc, text.Length));
			return end < 0 ? text.Length : end;
		}

		/// <summary>
		/// Records a change of one item of track, from before to after (null where it was not on
		/// the track), for Undo and Redo, and marks the project changed.
		/// </summary>
		private void PushUndo(string description, MediaTrack track, MediaItem before, MediaItem after)
		{
			EditMediaStackUndo change = new EditMediaStackUndo();
			change.Track = track;
			change.Before = before;
			change.After = after;
			UndoAction action = new UndoAction();
			action.Description = description;
			action.Data = change;
			action.Apply += UndoMedia;
			UndoManager.Instance.Add(action);
			ScriptController.Current.SetModified(this, true);
		}

		private void UndoMedia(UndoAction action, bool redo)
		{
			EditMediaStackUndo change = (EditMediaStackUndo)action.Data;
			MediaItem state = redo ? change.After : change.Before;
			Guid id = (change.Before != null ? change.Before : change.After).ID;
			Remove(delegate(MediaItem item) { return item.ID == id; });
			if (state != null)
			{
				change.Track.MediaItems.Add(state.Clone());
				Refresh();
			}
			ScriptController.Current.SetModified(this, !UndoManager.Instance.IsAtSavePoint());
		}

		/// <summary>
		/// Puts the item on the first track that is empty or holds items of its kind, or on a new
		/// track.
		/// </summary>
		private void Add(MediaItem item)
		{
			MediaTrack target = _tracks.Find(delegate(MediaTrack track)
			{
				return track.MediaItems.Count == 0 || TrackTypeOf(track.MediaItems[0]) == TrackTypeOf(item);
			});
			if (target == null)
			{
				target = new MediaTrack();
				_tracks.Add(target);
			}
			target.MediaItems.Add(item);
			Refresh();
		}

		private MediaTrack TrackOf(MediaItem item)
		{
			return _tracks.Find(delegate(MediaTrack track) { return track.MediaItems.Contains(item); });
		}

		private List<MediaItem> AllItems()
		{
			List<MediaItem> items = new List<MediaItem>();
			foreach (MediaTrack track in _tracks)
			{
				items.AddRange(track.MediaItems);
			}
			return items;
		}

		/// <summary>
		/// Takes the items that match out of their tracks and returns them.
		/// </summary>
		private List<MediaItem> Remove(Predicate<MediaItem> match)
		{
			List<MediaItem> removed = new List<MediaItem>();
			if (_selected != null && match(_selected))
			{
				_selected = null;
			}
			foreach (MediaTrack track in _tracks)
			{
				removed.AddRange(track.MediaItems.FindAll(match));
				track.MediaItems.RemoveAll(match);
			}
			Refresh();
			return removed;
		}

		private static MediaTrackType TrackTypeOf(MediaItem item)
		{
			switch (item.MediaType)
			{
				case MediaItemType.Image:
				case MediaItemType.Video:
					return MediaTrackType.Video;
				case MediaItemType.OneShotAudio:
				case MediaItemType.Loop:
				case MediaItemType.Effect:
					return MediaTrackType.Audio;
				case MediaItemType.VoiceOver:
					return MediaTrackType.VoiceOver;
			}
			return MediaTrackType.None;
		}

		private static bool OfTrackType(MediaItem item, MediaTrackType type)
		{
			return type == MediaTrackType.None || TrackTypeOf(item) == type;
		}

		/// <summary>
		/// The items of the track type that overlap startLoc..endLoc, or with clip only those lying
		/// wholly inside it, in script order.
		/// </summary>
		private List<MediaItem> OnItemsInRangeRequested(object sender, int startLoc, int endLoc, MediaTrackType type, bool clip)
		{
			List<MediaItem> found = new List<MediaItem>();
			foreach (MediaItem item in AllItems())
			{
				bool inRange = clip ? (item.CharStart >= startLoc && item.CharEnd <= endLoc)
					: (item.CharStart <= endLoc && item.CharEnd >= startLoc);
				if (inRange && OfTrackType(item, type))
				{
					found.Add(item);
				}
			}
			found.Sort(delegate(MediaItem a, MediaItem b) { return a.CharStart.CompareTo(b.CharStart); });
			return found;
		}

		/// <summary>
		/// A width x height copy of the picture shown at charLoc, or null where there is none.
		/// </summary>
		private Image OnThumbnailRequested(object sender, float charLoc, int width, int height)
		{
			foreach (MediaItem item in AllItems())
			{
				if (item.MediaType == MediaItemType.Image && item.CharStart <= charLoc && charLoc <= item.CharEnd)
				{
					Image image = LoadImage(item);
					return image != null ? new Bitmap(image, width, height) : null;
				}
			}
			return null;
		}

		private Image LoadImage(MediaItem item)
		{
			string key = item.ProjectFile + "|" + item.MediaFile;
			Image image;
			if (!_images.TryGetValue(key, out image))
			{
				image = ScriptController.Current.LoadImage(this, item.MediaFile, item.ProjectFile);
				_images[key] = image;
			}
			return image;
		}

		private void OnItemsRemoveRequested(object sender, List<MediaItem> items)
		{
			Remove(delegate(MediaItem item) { return items.Exists(delegate(MediaItem other) { return other.ID == item.ID; }); });
		}

		private void OnItemsAddRequested(object sender, List<MediaItem> items, bool fullWipe)
		{
			if (fullWipe)
			{
				_tracks.Clear();
			}
			foreach (MediaItem item in items)
			{
				Add(item);
			}
		}

		/// <summary>
		/// Puts a file on the characters from charStart to charEnd: a picture file becomes a
		/// picture item, any other a clip.
		/// </summary>
		private MediaItem OnFileAddRequested(object sender, string fileName, bool projectItem, int charStart, int charEnd)
		{
			MediaItem item;
			if (Array.IndexOf(ImageExtensions, Path.GetExtension(fileName).ToLowerInvariant()) >= 0)
			{
				item = new ImageMediaItem();
				item.MediaFile = fileName;
				item.ProjectFile = projectItem;
				item.CharStart = charStart;
				item.CharEnd = charEnd;
			}
			else
			{
				item = new VoiceOverMediaItem(fileName, projectItem, charStart, charEnd);
			}
			Add(item);
			return item;
		}

		private void OnItemRemoveRequested(object sender, Guid itemID)
		{
			Remove(delegate(MediaItem item) { return item.ID == itemID; });
		}

		/// <summary>
		/// Removes the pictures put on for the character id and returns them.
		/// </summary>
		private List<MediaItem> OnImageItemsRemoveRequested(object sender, Guid id)
		{
			return Remove(delegate(MediaItem item) { return item.MediaType == MediaItemType.Image && item.GlobalID == id; });
		}

		private MediaItem OnImageItemAddRequested(object sender, Guid id, string fileName, bool projectItem, int charStart, int charEnd)
		{
			return AddImageItem(id, fileName, projectItem, charStart, charEnd);
		}

		private int OnTrackWidthRequested(object sender)
		{
			return Math.Max(1, _tracks.Count) * ColumnWidth;
		}

		private void OnMediaChanged(object sender)
		{
			_images.Clear();
			Refresh();
		}

		/// <summary>
		/// Playback reached charLoc: the track marks it (the editor keeps it in view).
		/// </summary>
		private void OnLocationChanged(object sender, int charLoc)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new CaretMovedHandler(OnLocationChanged), new object[] { sender, charLoc });
				return;
			}
			_playLoc = charLoc;
			Invalidate();
		}

		/// <summary>
		/// Redraws at the editor's position.
		/// </summary>
		private void OnPositionTimerTick(object sender)
		{
			Invalidate();
		}

		/// <summary>
		/// The editor scrolled (or its lines changed): the track follows.
		/// </summary>
		private void OnEditorScrolled(object sender, int lineHeight, int offset)
		{
			_lineHeight = lineHeight;
			_scrollOffset = offset;
			Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				ScriptController.Current.ThumbnailRequested -= OnThumbnailRequested;
				ScriptController.Current.MediaItemsInRangeRequested -= OnItemsInRangeRequested;
				ScriptController.Current.MediaItemsRemoveRequested -= OnItemsRemoveRequested;
				ScriptController.Current.MediaItemsAddRequested -= OnItemsAddRequested;
				ScriptController.Current.MediaFileAddRequested -= OnFileAddRequested;
				ScriptController.Current.MediaItemRemoveRequested -= OnItemRemoveRequested;
				ScriptController.Current.ImageItemsRemoveRequested -= OnImageItemsRemoveRequested;
				ScriptController.Current.ImageItemAddRequested -= OnImageItemAddRequested;
				ScriptController.Current.TrackWidthRequested -= OnTrackWidthRequested;
				ScriptController.Current.MediaChanged -= OnMediaChanged;
				ScriptController.Current.LocationChanged -= OnLocationChanged;
				ScriptController.Current.PositionTimerTick -= OnPositionTimerTick;
				ScriptController.Current.EditorScrolled -= OnEditorScrolled;
			}
			base.Dispose(disposing);
		}
	}
}
