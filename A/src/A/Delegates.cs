/*
 * Declares the delegate types through which objects in the program notify each other and ask each
 * other for data. Void delegates announce that something happened, such as a selection, scroll,
 * playback, dirty-state or actor change. Delegates with a return type let one object ask another
 * for data, such as items in a character range, media items, counts or line numbers. Every
 * delegate except UndoRedoHandler, RefreshHandler and BufferUsedHandler takes the raising object
 * as its first parameter. Character positions are ints, except in the few delegates that take
 * floats for fractional positions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZalriDor.ScreenplayViewer;
using MediaTrack = ZalriDor.ScreenplayViewer.MediaTrack;

namespace A
{
    public delegate void ProgressInfoHandler(object sender, string action, string infoText, float progress);
    /// <summary>
    /// Returns the script item at a character location. The handler receives findNext and
    /// highlightItem as flags. Invoking a delegate that has several methods attached returns only
    /// the last method's result, so for query delegates like this one only one handler's answer is
    /// ever seen.
    /// </summary>
    public delegate BaseScriptItem FindItemAtLocationHandler(object sender, int location, bool findNext, bool highlightItem);
    public delegate void ScriptLoadedHandler(object sender);
    public delegate void TaskProgressHandler(object sender, int task, int percentComplete);
    public delegate void CharacterChangedHandler(object sender, CharacterItem actor);
    public delegate void ScriptClosedHandler(object sender);
    /// <summary>
    /// Carries both the old and the current start and end of a moved range, plus the movement
    /// between them. The handler hands back a list of media items.
    /// </summary>
    public delegate List<MediaTrack.MediaItem> MediaRangeMovedHandler(object sender, int oldStartLoc, int oldEndLoc, int curStartLoc, int curEndLoc, int movement);
    public delegate void ActorAddedHandler(object sender, ActorView actor);
    /// <summary>
    /// Names the range by start and end positions rather than by start and length.
    /// </summary>
    public delegate string GetTextRangeHandler(object sender, int charStart, int charEnd);
    /// <summary>
    /// Carries the items to add and a fullWipe flag. What the flag does is decided by the attached
    /// handler.
    /// </summary>
    public delegate void AddMediaItemsHandler(object sender, List<MediaTrack.MediaItem> items, bool fullWipe);
    public delegate int GetCountHandler(object sender);
    public delegate ZalriDor.ScreenplayViewer.ProjectHandling.ProjectOptions GetProjectSettingsHandler(object sender);
    public delegate void ScrollOffsetHandler(object sender, int offset, bool invalidate);
    /// <summary>
    /// One of the three delegates without a sender. The handler gets the UndoAction and whether it
    /// is being redone rather than undone.
    /// </summary>
    public delegate void UndoRedoHandler(UndoAction payload, bool redo);
    public delegate void RefreshHandler();
    public delegate void OperationCompletedHandler(object sender, bool cancelled);
    public delegate BaseScriptItem NextItemHandler(object sender, BaseScriptItem currItem);
    public delegate void SelectionChangedHandler(object sender);
    public delegate void StatusTextHandler(object sender, string text);
    public delegate void PlaybackStartedHandler(object sender);
    public delegate void DialogueColorHandler(object sender, List<DialogueScriptItem> items, Color color);
    public delegate void PlaybackStoppedHandler(object sender);
    public delegate CharacterItem FindCharacterHandler(object sender, Guid charId);
    public delegate void WidthChangedHandler(object sender, int width);
    public delegate void DirtyChangedHandler(object sender, bool dirty);
    public delegate void TextMetricsHandler(object sender, int height, int lines, int charCout);
    public delegate List<int> FindMatchesHandler(object sender, string matchStr);
    /// <summary>
    /// finalPosition separates an intermediate position report from the last one in a sequence of
    /// moves.
    /// </summary>
    public delegate void PositionChangedHandler(object sender, int pos, bool finalPosition);
    public delegate void TextRangeChangedHandler(object sender, string text, int startLoc, int endLoc);
    public delegate List<BaseScriptItem> GetItemsInRangeHandler(object sender, int startLoc, int endLoc);
    public delegate void MediaUndoRedoHandler(object sender, MediaTrack.EditMediaStackUndo payload, bool redo);
    public delegate void RecordingStartedHandler(object sender);
    public delegate List<BaseScriptItem> GetAllItemsHandler(object sender);
    public delegate int GetPositionHandler(object sender);
    public delegate Image LoadImageHandler(object sender, string filepath, bool fromProjFile);
    public delegate MediaTrack.MediaItem MediaItemAtHandler(object sender, int charLoc);
    public delegate List<MediaTrack.MediaItem> MediaItemsByIdHandler(object sender, Guid id);
    public delegate void ParentNodeHandler(object sender, BaseScriptItem parentNode);
    /// <summary>
    /// Filters by track type as well as by character range. The clip flag travels with the range to
    /// the handler.
    /// </summary>
    public delegate List<MediaTrack.MediaItem> MediaItemsInRangeHandler(object sender, int startLoc, int endLoc, MediaTrackType type, bool clip);
    public delegate void RemoveMediaItemsHandler(object sender, List<MediaTrack.MediaItem> items);
    public delegate void ActorViewChangedHandler(object sender, ActorView view);
    /// <summary>
    /// Takes a character and a color and returns a SerializedColor, so the handler can return a
    /// color other than the one it was given.
    /// </summary>
    public delegate SerializedColor CharacterColorHandler(object sender, CharacterItem charItem, SerializedColor color);
    public delegate void ColorChangedHandler(object sender, SerializedColor oldColor, SerializedColor newColor);
    public delegate MediaTrack.EditMediaStackUndo GetMediaUndoHandler(object sender);
    /// <summary>
    /// Reports only a count of buffer used, with no sender.
    /// </summary>
    public delegate void BufferUsedHandler(int bufUsed);
    public delegate void ActorRemovedHandler(object sender, ActorView actor);
    public delegate void CharacterSelectedHandler(object sender, CharacterItem charItem);
    public delegate void RecordingStoppedHandler(object sender);
    /// <summary>
    /// Returns the CharacterItem that the handler creates. The addToEnd flag and the RenameOptions
    /// are passed through to it.
    /// </summary>
    public delegate CharacterItem AddCharacterHandler(object sender, bool addToEnd, RenameOptions options);
    /// <summary>
    /// The location is a float, so a thumbnail can be asked for at a fractional character position
    /// and a given width and height.
    /// </summary>
    public delegate Image ThumbnailHandler(object sender, float charLoc, int width, int height);
    public delegate List<MediaTrack.MediaItem> MediaItemsByIdInRangeHandler(object sender, Guid id, int startLoc, int endEnd);
    public delegate void UndoStackChangedHandler(object sender);
    /// <summary>
    /// Maps a y coordinate to a line number, with startPosition passed to the handler as a flag.
    /// </summary>
    public delegate int LineFromYHandler(object sender, int yLoc, bool startPosition);
    public delegate List<MediaTrack.MediaItem> GetAllMediaItemsHandler(object sender);
    public delegate void ActorUpdatedHandler(object sender, ActorView actor, bool silent);
    public delegate int GetLineCountHandler(object sender);
    public delegate void ViewRefreshedHandler(object sender);
    public delegate void ResetHandler(object sender, bool resetSelection);
    public delegate void OffsetChangedHandler(object sender, int offset);
    public delegate void ProductIdHandler(object sender, string productID);
    public delegate void ItemOffsetHandler(object sender, BaseScriptItem item, int offset);
    public delegate void ActorSelectedHandler(object sender, ActorView actor);
    public delegate void SelectionRangeHandler(object sender, int charStart, int charEnd);
    public delegate void LayoutChangedHandler(object sender);
    public delegate void TitleChangedHandler(object sender, string text);
    public delegate void ImageChangedHandler(object sender, Image image);
    /// <summary>
    /// CharToLineHandler and LineToCharHandler convert in opposite directions. The first maps a
    /// possibly fractional character position to a fractional line. The second maps a fractional
    /// line back to a whole character index.
    /// </summary>
    public delegate float CharToLineHandler(object sender, float charPos);
    public delegate MediaTrack.MediaItem AddMediaFileHandler(object sender, string fileName, bool projectItem, int charStart, int charEnd);
    public delegate void CharacterRemovedHandler(object sender, CharacterItem charItem);
    public delegate void ScrollDeltaHandler(object sender, int delta);
    public delegate void ActorsChangedHandler(object sender);
    public delegate void MediaChangedHandler(object sender);
    public delegate void ItemChangedHandler(object sender, BaseScriptItem item);
    public delegate void VisibleLinesHandler(object sender, float startLine, float endLine);
    public delegate MediaTrack.MediaItem AddMediaFileWithIdHandler(object sender, Guid globalID, string fileName, bool projectItem, int charStart, int charEnd);
    /// <summary>
    /// Unlike SelectionRangeHandler, which gives a start and an end, this delegate takes a start
    /// and a length. A range from 10 to 15 is therefore passed as 10 and 5.
    /// </summary>
    public delegate void SelectRangeHandler(object sender, int startLoc, int length, bool ensureVisible);
    public delegate List<BaseScriptItem> GetSelectedItemsHandler(object sender, int startLoc, int endLoc);
    public delegate bool CanExecuteHandler(object sender);
    public delegate List<NamValPair> GetNameValuePairsHandler(object sender);
    public delegate void PercentCompleteHandler(object sender, int percentComplete);
    public delegate int LineToCharHandler(object sender, float lineLoc);
    public delegate void ItemIdHandler(object sender, Guid itemID);
    public delegate void FocusRequestedHandler(object sender);
    public delegate void HeightOffsetHandler(object sender, int height, int offset);
    public delegate void SaveRequestedHandler(object sender);
    public delegate void ExitRequestedHandler(object sender);
    public delegate void NewVersionHandler(object sender, string newVersion, string graphicUrl, string clickUrl);
    public delegate BaseScriptItem PreviousItemHandler(object sender, BaseScriptItem currItem);
    public delegate void HelpRequestedHandler(object sender);
    public delegate void SettingsChangedHandler(object sender);
    public delegate void MaximizeHandler(object sender, bool maximize);
    public delegate void CaretMovedHandler(object sender, int charLoc);
    /// <summary>
    /// Names a character range by start and end, with an invalidate flag for the handler.
    /// </summary>
    public delegate void InvalidateRangeHandler(object sender, int charStart, int charEnd, bool invalidate);
    public delegate void TracksChangedHandler(object sender);
    public delegate MainForm GetFormHandler(object sender);
}
