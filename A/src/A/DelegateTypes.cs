namespace A
{
    /// <summary>
    /// A name and its value, as GetNameValuePairsHandler lists them and the system report prints
    /// them.
    /// </summary>
    public sealed class NamValPair
    {
        public string Name;
        public string Value;
    }
}

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
    /// <summary>
    /// The media track's undo payload named by MediaUndoRedoHandler and GetMediaUndoHandler: one
    /// item of Track as it was before the change and after it (null where it was not there).
    /// </summary>
    public sealed class EditMediaStackUndo
    {
        public MediaTrack Track;
        public MediaItem Before;
        public MediaItem After;
    }
}
