namespace ZalriDor.ScreenplayViewer.ProjectHandling
{
	/// <summary>
	/// The names of the project package format: the XML entry, its elements and attribute, and the
	/// namespace prefixes that turn a serialized item's element name back into its type.
	/// </summary>
	internal static class ProjectFormat
	{
		public const string szProjectFile = "Project.xml";
		public const string szFileNode_SBVox = "ScreenplayProject";
		public const string szAttrName_Version = "Version";
		public const string szFileNode_RTF = "Rtf";
		public const string szFileNode_CastList = "Cast";
		public const string szFileNode_ActorList = "Actors";
		public const string szFileNode_SceneHeaderList = "SceneHeaders";
		public const string szFileNode_ActionList = "ActionItems";
		public const string szFileNode_MediaTrack = "MediaTracks";
		public const string szFileNode_MediaTrackItem = "Track";
		public const string szFileNode_Options = "Options";
		public const string szScriptParserName = "ZalriDor.ScreenplayViewer.";
		public const string szMediaTrackName = "ZalriDor.ScreenplayViewer.MediaTrack.";
	}
}
