using System;
using System.Drawing;

namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// A project's playback settings and its metadata, stored with XmlSerializer.
	/// </summary>
	[Serializable]
	public class ProjectOptions
	{
		private bool _speakNarration = true;
		private bool _showSubtitles = true;
		private SerializedColor _videoBackgroundColor = new SerializedColor(Color.Black);
		private ProjectMetadata _metadata = new ProjectMetadata();

		public bool SpeakNarration
		{
			get { return _speakNarration; }
			set { _speakNarration = value; }
		}

		public bool ShowSubtitles
		{
			get { return _showSubtitles; }
			set { _showSubtitles = value; }
		}

		public SerializedColor VideoBackgroundColor
		{
			get { return _videoBackgroundColor; }
			set { _videoBackgroundColor = value; }
		}

		public ProjectMetadata Metadata
		{
			get { return _metadata; }
			set { _metadata = value; }
		}

		/// <summary>
		/// Takes over the values of options, so references to this object stay valid.
		/// </summary>
		public void Load(ProjectOptions options)
		{
			_speakNarration = options.SpeakNarration;
			_showSubtitles = options.ShowSubtitles;
			_videoBackgroundColor = options.VideoBackgroundColor;
			_metadata = options.Metadata;
		}
	}
}
