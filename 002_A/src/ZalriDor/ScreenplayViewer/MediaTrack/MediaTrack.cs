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

		public List<MediaItem> MediaItems
		{
			get { return _mediaItems; }
			set { _mediaItems = value; }
		}
	}
}
