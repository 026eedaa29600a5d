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
    /// The media track's undo payload named by MediaUndoRedoHandler and GetMediaUndoHandler.
    /// </summary>
    public sealed class EditMediaStackUndo
    {
    }
}
