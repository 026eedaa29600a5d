using System;
using System.Drawing;
using System.Xml.Serialization;

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
	/// <summary>
	/// A picture or sound placed on the media track over the script text from CharStart to
	/// CharEnd. The file lies on disk, or inside the project package when ProjectFile is set.
	/// The track lays it out over the editor's lines from StartLoc to EndLoc.
	/// </summary>
	[Serializable]
	public abstract class MediaItem
	{
		private Guid _id = Guid.NewGuid();
		private Guid _globalID = Guid.Empty;
		private MediaItemType _mediaType;
		protected string _mediaFile = string.Empty;
		protected bool _projectFile = false;
		private int _charStart;
		private int _charEnd;
		protected float _startLoc;
		protected float _endLoc;

		protected MediaItem(MediaItemType mediaType, int charStart, int charEnd)
		{
			_mediaType = mediaType;
			_charStart = charStart;
			_charEnd = charEnd;
		}

		public Guid ID
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// What the item was put on for: the character's ID for a character's pictures.
		/// </summary>
		public Guid GlobalID
		{
			get { return _globalID; }
			set { _globalID = value; }
		}

		public MediaItemType MediaType
		{
			get { return _mediaType; }
		}

		public string MediaFile
		{
			get { return _mediaFile; }
			set { _mediaFile = value; }
		}

		public bool ProjectFile
		{
			get { return _projectFile; }
			set { _projectFile = value; }
		}

		public int CharStart
		{
			get { return _charStart; }
			set { _charStart = value; }
		}

		public int CharEnd
		{
			get { return _charEnd; }
			set { _charEnd = value; }
		}

		/// <summary>
		/// The editor line (in lines of its font, from the top of the text) the item starts on.
		/// </summary>
		[XmlIgnore]
		public float StartLoc
		{
			get { return _startLoc; }
			set
			{
				_startLoc = value;
				LengthChanged();
			}
		}

		/// <summary>
		/// The editor line below the item's last line.
		/// </summary>
		[XmlIgnore]
		public float EndLoc
		{
			get { return _endLoc; }
			set
			{
				_endLoc = value;
				LengthChanged();
			}
		}

		/// <summary>
		/// Called when StartLoc or EndLoc changes, for items that cache what they draw.
		/// </summary>
		protected virtual void LengthChanged()
		{
		}

		/// <summary>
		/// Draws the item in its track's column rcBound, from the y of StartLoc to that of
		/// EndLoc (MediaTrackView.DisplayLocFromLineLoc with the given scale and offset).
		/// </summary>
		public abstract void DrawItem(Graphics g, Rectangle rcBound, double scrollScale, int scrollOffset);

		protected void DrawFrameBorder(Graphics g, Rectangle rcItem)
		{
			g.DrawRectangle(Pens.Black, rcItem.X, rcItem.Y, rcItem.Width - 1, rcItem.Height - 1);
		}

		public abstract MediaItem Clone();

		public abstract void CopyTo(MediaItem targetItem);

		/// <summary>
		/// Copies the data every item has, the ID included, so a copy stands for the same item.
		/// </summary>
		protected void CopyInnerData(MediaItem target)
		{
			target._id = _id;
			target._globalID = _globalID;
			target._mediaFile = _mediaFile;
			target._projectFile = _projectFile;
			target._charStart = _charStart;
			target._charEnd = _charEnd;
			target._startLoc = _startLoc;
			target._endLoc = _endLoc;
			target.LengthChanged();
		}
	}
}
