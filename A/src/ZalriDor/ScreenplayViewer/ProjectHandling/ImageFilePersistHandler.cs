using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// The files a project being saved refers to (pictures and voice-over clips, on disk or entries
	/// of the old package), each with the entry name it gets in the new package.
	/// </summary>
	internal sealed class ImageFilePersistHandler
	{
		private sealed class PersistedFile
		{
			public string ShortName;
			public bool FromProjectFile;
			public bool CollapseImage;
		}

		private List<string> _files = new List<string>();
		private Dictionary<string, PersistedFile> _entries = new Dictionary<string, PersistedFile>();

		/// <summary>
		/// The files as they were added (a disk path, or an entry name of the old package), once each.
		/// </summary>
		public IEnumerable<string> Files
		{
			get { return _files; }
		}

		/// <summary>
		/// Adds a file and returns its entry name in the new package: its number, eight digits, and
		/// its extension unless saveWithoutExt. The names share their length and differ in their
		/// digits, so none is part of another (the package looks entries up by part of the name).
		/// The same file added again keeps its name.
		/// </summary>
		public string AddFile(string path, bool fromProjectFile, bool saveWithoutExt)
		{
			PersistedFile file;
			if (!_entries.TryGetValue(path, out file))
			{
				file = new PersistedFile();
				file.ShortName = (_files.Count + 1).ToString("D8") + (saveWithoutExt ? string.Empty : Path.GetExtension(path));
				file.FromProjectFile = fromProjectFile;
				file.CollapseImage = !fromProjectFile && ImageUtility.ImagingUtility.Instance.GetRotation(path) != RotateFlipType.RotateNoneFlipNone;
				_entries.Add(path, file);
				_files.Add(path);
			}
			return file.ShortName;
		}

		/// <summary>
		/// The file's entry name; willBePassedIn when it is copied from the old package, and
		/// collapseImageRequired when it is a picture to be stored turned upright.
		/// </summary>
		public string GetShortName(string file, out bool willBePassedIn, out bool collapseImageRequired)
		{
			PersistedFile entry = _entries[file];
			willBePassedIn = entry.FromProjectFile;
			collapseImageRequired = entry.CollapseImage;
			return entry.ShortName;
		}
	}
}
