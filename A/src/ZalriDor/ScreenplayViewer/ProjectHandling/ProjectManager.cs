using System;

namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// IDs for the characters of projects saved before characters carried one.
	/// </summary>
	internal static class ProjectManager
	{
		public static Guid CreateServerID()
		{
			return Guid.NewGuid();
		}
	}

	internal static class Separators
	{
		public const string Space = " ";
	}
}
