using System;
using System.Collections.Generic;

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
	/// <summary>
	/// One track of media items. Projects store it with XmlSerializer, given the concrete item
	/// types as extra types.
	/// </summary>
	[Serializable]
	public class MediaTrack
	{
		private List<MediaItem> _mediaItems = new List<MediaItem>();
		private List<int> _cues = new List<int>();

		public List<MediaItem> MediaItems
		{
			get { return _mediaItems; }
			set { _mediaItems = value; }
		}

		/// <summary>
		/// The script positions of the lines cues are set on, in script order.
		/// </summary>
		public List<int> Cues
		{
			get { return _cues; }
			set { _cues = value; }
		}
	}
}
