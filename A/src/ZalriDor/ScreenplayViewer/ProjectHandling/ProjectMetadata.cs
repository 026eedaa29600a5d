using System;

namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// Title page data of a project, also written into exported files.
	/// </summary>
	[Serializable]
	public class ProjectMetadata
	{
		private string _title = string.Empty;
		private string _description = string.Empty;
		private string _writer = string.Empty;
		private DateTime _timeStamp = DateTime.Now;
		private string _notes = string.Empty;
		private string _copyright = string.Empty;

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string Writer
		{
			get { return _writer; }
			set { _writer = value; }
		}

		public DateTime TimeStamp
		{
			get { return _timeStamp; }
			set { _timeStamp = value; }
		}

		public string Notes
		{
			get { return _notes; }
			set { _notes = value; }
		}

		public string Copyright
		{
			get { return _copyright; }
			set { _copyright = value; }
		}
	}
}
