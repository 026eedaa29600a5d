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
	/// column each, every item drawn through its DrawItem over the script characters it covers
	/// (scale pixels per character, scrolled by the view's scroll position). New items go to the
	/// first track. It answers the hub's media requests.
	/// </summary>
	public class MediaTrackView : UserControl
	{
		private const int ColumnWidth = 45;
		private static readonly string[] ImageExtensions = { ".bmp", ".gif", ".jpg", ".jpeg", ".png", ".tif", ".tiff" };

		private List<MediaTrack> _tracks = new List<MediaTrack>();
		private double _scale = 0.5;
		private bool _isRTBEditMode;
		private int _playLoc = -1;
		private Dictionary<string, Image> _images = new Dictionary<string, Image>();

		public MediaTrackView()
		{
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw, true);
			OC.G.ThumbnailRequested += OnThumbnailRequested;
			OC.G.MediaItemsInRangeRequested += OnItemsInRangeRequested;
			OC.G.MediaItemsRemoveRequested += OnItemsRemoveRequested;
			OC.G.MediaItemsAddRequested += OnItemsAddRequested;
			OC.G.MediaFileAddRequested += OnFileAddRequested;
			OC.G.MediaItemRemoveRequested += OnItemRemoveRequested;
			OC.G.ImageItemsRemoveRequested += OnImageItemsRemoveRequested;
			OC.G.ImageItemAddRequested += OnImageItemAddRequested;
			OC.G.TrackWidthRequested += OnTrackWidthRequested;
			OC.G.MediaChanged += OnMediaChanged;
			OC.G.LocationChanged += OnLocationChanged;
			OC.G.PositionTimerTick += OnPositionTimerTick;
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
		/// The y position of a script location: scrollScale pixels per unit, less the scroll
		/// offset.
		/// </summary>
		public static int DisplayLocFromLineLoc(float lineLoc, double scrollScale, int scrollOffset)
		{
			return (int)(lineLoc * scrollScale) - scrollOffset;
		}

		public void LoadTracks(List<MediaTrack> tracks)
		{
			_tracks = tracks;
			_images.Clear();
			Refresh();
		}

		public void Clear()
		{
			_tracks = new List<MediaTrack>();
			_playLoc = -1;
			_images.Clear();
			Refresh();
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
			int end = 0;
			foreach (MediaItem item in AllItems())
			{
				end = Math.Max(end, item.CharEnd);
			}
			AutoScrollMinSize = new Size(Math.Max(1, _tracks.Count) * ColumnWidth, (int)(end * _scale) + ColumnWidth);
			base.Refresh();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			int offset = -AutoScrollPosition.Y;
			for (int t = 0; t < _tracks.Count; t++)
			{
				Rectangle column = new Rectangle(AutoScrollPosition.X + t * ColumnWidth, 0, ColumnWidth, Height);
				foreach (MediaItem item in _tracks[t].MediaItems)
				{
					item.DrawItem(e.Graphics, column, _scale, offset);
				}
			}
			if (_playLoc >= 0)
			{
				int y = DisplayLocFromLineLoc(_playLoc, _scale, offset);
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

		private void Add(MediaItem item)
		{
			if (_tracks.Count == 0)
			{
				_tracks.Add(new MediaTrack());
			}
			_tracks[0].MediaItems.Add(item);
			Refresh();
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
			foreach (MediaTrack track in _tracks)
			{
				removed.AddRange(track.MediaItems.FindAll(match));
				track.MediaItems.RemoveAll(match);
			}
			Refresh();
			return removed;
		}

		private static bool OfTrackType(MediaItem item, MediaTrackType type)
		{
			switch (type)
			{
				case MediaTrackType.Video:
					return item.MediaType == MediaItemType.Image || item.MediaType == MediaItemType.Video;
				case MediaTrackType.Audio:
					return item.MediaType == MediaItemType.OneShotAudio || item.MediaType == MediaItemType.Loop
						|| item.MediaType == MediaItemType.Effect;
				case MediaTrackType.VoiceOver:
					return item.MediaType == MediaItemType.VoiceOver;
			}
			return true;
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
				image = OC.G.LoadImage(this, item.MediaFile, item.ProjectFile);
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
		/// Playback reached charLoc: the track marks it and keeps it in view.
		/// </summary>
		private void OnLocationChanged(object sender, int charLoc)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new CaretMovedHandler(OnLocationChanged), new object[] { sender, charLoc });
				return;
			}
			_playLoc = charLoc;
			ScrollTo(charLoc);
			Invalidate();
		}

		/// <summary>
		/// Brings the editor's caret position into view.
		/// </summary>
		private void OnPositionTimerTick(object sender)
		{
			ScrollTo(OC.G.biw(this));
		}

		/// <summary>
		/// Scrolls so that the script location lies in view, a third down from the top when the
		/// track has to move.
		/// </summary>
		private void ScrollTo(int charLoc)
		{
			int y = (int)(charLoc * _scale);
			int top = -AutoScrollPosition.Y;
			if (y < top || y > top + Height)
			{
				AutoScrollPosition = new Point(-AutoScrollPosition.X, Math.Max(0, y - Height / 3));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				OC.G.ThumbnailRequested -= OnThumbnailRequested;
				OC.G.MediaItemsInRangeRequested -= OnItemsInRangeRequested;
				OC.G.MediaItemsRemoveRequested -= OnItemsRemoveRequested;
				OC.G.MediaItemsAddRequested -= OnItemsAddRequested;
				OC.G.MediaFileAddRequested -= OnFileAddRequested;
				OC.G.MediaItemRemoveRequested -= OnItemRemoveRequested;
				OC.G.ImageItemsRemoveRequested -= OnImageItemsRemoveRequested;
				OC.G.ImageItemAddRequested -= OnImageItemAddRequested;
				OC.G.TrackWidthRequested -= OnTrackWidthRequested;
				OC.G.MediaChanged -= OnMediaChanged;
				OC.G.LocationChanged -= OnLocationChanged;
				OC.G.PositionTimerTick -= OnPositionTimerTick;
			}
			base.Dispose(disposing);
		}
	}
}
