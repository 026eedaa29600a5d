namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using ZalriDor.ScreenplayViewer;
    using ZalriDor.ScreenplayViewer.MediaTrack;

    /// <summary>
    /// The hub, ScriptController.Current: the one instance. The events and raise methods are in its
    /// base class Hub.
    /// </summary>
    public sealed class ScriptController : Hub
    {
        public static readonly ScriptController Current = new ScriptController();

        private ScriptController()
        {
        }
    }

    /// <summary>
    /// Parts of the program raise requests and notices here; the window, the script editor, the
    /// cast panel and the media track answer them by subscribing to the events. A request nobody
    /// answers returns the type's default.
    /// </summary>
    public class Hub
    {
        public event ProgressInfoHandler ProgressChanged;
        public event OperationCompletedHandler OperationCompleted;
        public event StatusTextHandler StatusChanged;
        public event TaskProgressHandler TaskProgress;
        public event ScriptLoadedHandler ParseFinished;
        public event GetFormHandler FormRequested;
        public event ThumbnailHandler ThumbnailRequested;
        public event ImageChangedHandler FrameChanged;
        public event CaretMovedHandler LocationChanged;
        public event PlaybackStoppedHandler PlaybackStopped;
        public event FindCharacterHandler CharacterRequested;
        public event GetItemsInRangeHandler SilentItemsRequested;
        public event GetSelectedItemsHandler PronunciationItemsRequested;
        public event SelectRangeHandler SelectRangeRequested;
        public event TitleChangedHandler SubtitleChanged;
        public event ViewRefreshedHandler PositionTimerTick;
        public event GetCountHandler TrackWidthRequested;
        public event MediaChangedHandler MediaChanged;
        public event WidthChangedHandler PanelWidthChanged;
        public event ProductIdHandler ProductChanged;
        public event SettingsChangedHandler ProductsChanged;
        public event GetPositionHandler PositionRequested;
        public event FindItemAtLocationHandler ItemAtRequested;
        public event GetTextRangeHandler TextRequested;
        public event MediaItemsInRangeHandler MediaItemsInRangeRequested;
        public event NextItemHandler NextItemRequested;
        public event PreviousItemHandler PreviousItemRequested;
        public event ResetHandler StopRequested;
        public event PlaybackStartedHandler CancelPreviewsRequested;
        public event RemoveMediaItemsHandler MediaItemsRemoveRequested;
        public event AddMediaItemsHandler MediaItemsAddRequested;
        public event AddMediaFileHandler MediaFileAddRequested;
        public event ItemIdHandler MediaItemRemoveRequested;
        public event MediaItemsByIdHandler ImageItemsRemoveRequested;
        public event AddMediaFileWithIdHandler ImageItemAddRequested;
        public event LoadImageHandler ImageLoadRequested;
        public event DirtyChangedHandler ModifiedChanged;
        public event AddCharacterHandler RenameCharacterRequested;
        public event ActorViewChangedHandler MoveCharacterUpRequested;
        public event ActorViewChangedHandler ChangeCharacterRequested;
        public event ActorUpdatedHandler MergeCharactersRequested;
        public event ActorSelectedHandler HighlightLinesRequested;
        public event CharacterColorHandler CharacterColorRequested;
        public event ColorChangedHandler CharacterColorChanged;
        public event CharToLineHandler CharToLineRequested;
        public event LineToCharHandler LineToCharRequested;
        public event HeightOffsetHandler EditorScrolled;

        public void RaiseProgressChanged(object sender, string action, string infoText, float progress)
        {
            ProgressInfoHandler handler = ProgressChanged;
            if (handler != null)
            {
                handler(sender, action, infoText, progress);
            }
        }

        public void RaiseOperationCompleted(object sender, bool cancelled)
        {
            OperationCompletedHandler handler = OperationCompleted;
            if (handler != null)
            {
                handler(sender, cancelled);
            }
        }

        public void RaiseStatusChanged(object sender, string text)
        {
            StatusTextHandler handler = StatusChanged;
            if (handler != null)
            {
                handler(sender, text);
            }
        }

        public void RaiseTaskProgress(object sender, int task, int percentComplete)
        {
            TaskProgressHandler handler = TaskProgress;
            if (handler != null)
            {
                handler(sender, task, percentComplete);
            }
        }

        public void RaiseParseFinished(object sender)
        {
            ScriptLoadedHandler handler = ParseFinished;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public MainForm GetDocument(object sender)
        {
            GetFormHandler handler = FormRequested;
            return handler != null ? handler(sender) : null;
        }

        public Image RaiseThumbnailRequested(object sender, float charLoc, int width, int height)
        {
            ThumbnailHandler handler = ThumbnailRequested;
            return handler != null ? handler(sender, charLoc, width, height) : null;
        }

        public void RaiseFrameChanged(object sender, Image image)
        {
            ImageChangedHandler handler = FrameChanged;
            if (handler != null)
            {
                handler(sender, image);
            }
        }

        public void RaiseLocationChanged(object sender, int charLoc)
        {
            CaretMovedHandler handler = LocationChanged;
            if (handler != null)
            {
                handler(sender, charLoc);
            }
        }

        public void RaisePlaybackStopped(object sender)
        {
            PlaybackStoppedHandler handler = PlaybackStopped;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public CharacterItem RaiseCharacterRequested(object sender, Guid charId)
        {
            FindCharacterHandler handler = CharacterRequested;
            return handler != null ? handler(sender, charId) : null;
        }

        public List<BaseScriptItem> RaiseSilentItemsRequested(object sender, int startLoc, int endLoc)
        {
            GetItemsInRangeHandler handler = SilentItemsRequested;
            return handler != null ? handler(sender, startLoc, endLoc) : null;
        }

        public List<BaseScriptItem> RaisePronunciationItemsRequested(object sender, int startLoc, int endLoc)
        {
            GetSelectedItemsHandler handler = PronunciationItemsRequested;
            return handler != null ? handler(sender, startLoc, endLoc) : null;
        }

        public void RaiseSelectRangeRequested(object sender, int startLoc, int length, bool ensureVisible)
        {
            SelectRangeHandler handler = SelectRangeRequested;
            if (handler != null)
            {
                handler(sender, startLoc, length, ensureVisible);
            }
        }

        public void RaiseSubtitleChanged(object sender, string text)
        {
            TitleChangedHandler handler = SubtitleChanged;
            if (handler != null)
            {
                handler(sender, text);
            }
        }

        public void RaisePositionTimerTick(object sender)
        {
            ViewRefreshedHandler handler = PositionTimerTick;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public int RaiseTrackWidthRequested(object sender)
        {
            GetCountHandler handler = TrackWidthRequested;
            return handler != null ? handler(sender) : 0;
        }

        public void RefreshMediaTrack(object sender)
        {
            MediaChangedHandler handler = MediaChanged;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public void RaisePanelWidthChanged(object sender, int width)
        {
            WidthChangedHandler handler = PanelWidthChanged;
            if (handler != null)
            {
                handler(sender, width);
            }
        }

        public void RaiseProductChanged(object sender, string productID)
        {
            ProductIdHandler handler = ProductChanged;
            if (handler != null)
            {
                handler(sender, productID);
            }
        }

        public void RaiseProductsChanged(object sender)
        {
            SettingsChangedHandler handler = ProductsChanged;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public int RaisePositionRequested(object sender)
        {
            GetPositionHandler handler = PositionRequested;
            return handler != null ? handler(sender) : 0;
        }

        public BaseScriptItem RaiseItemAtRequested(object sender, int location, bool findNext, bool highlightItem)
        {
            FindItemAtLocationHandler handler = ItemAtRequested;
            return handler != null ? handler(sender, location, findNext, highlightItem) : null;
        }

        public string RaiseTextRequested(object sender, int charStart, int charEnd)
        {
            GetTextRangeHandler handler = TextRequested;
            return handler != null ? handler(sender, charStart, charEnd) : null;
        }

        public List<MediaItem> RaiseMediaItemsInRangeRequested(object sender, int startLoc, int endLoc, MediaTrackType type, bool clip)
        {
            MediaItemsInRangeHandler handler = MediaItemsInRangeRequested;
            return handler != null ? handler(sender, startLoc, endLoc, type, clip) : null;
        }

        public BaseScriptItem RaiseNextItemRequested(object sender, BaseScriptItem currItem)
        {
            NextItemHandler handler = NextItemRequested;
            return handler != null ? handler(sender, currItem) : null;
        }

        public BaseScriptItem RaisePreviousItemRequested(object sender, BaseScriptItem currItem)
        {
            PreviousItemHandler handler = PreviousItemRequested;
            return handler != null ? handler(sender, currItem) : null;
        }

        public void StopPlayback(object sender, bool resetEditor)
        {
            ResetHandler handler = StopRequested;
            if (handler != null)
            {
                handler(sender, resetEditor);
            }
        }

        public void CancelPreviews(object sender)
        {
            PlaybackStartedHandler handler = CancelPreviewsRequested;
            if (handler != null)
            {
                handler(sender);
            }
        }

        public void RemoveMediaItems(object sender, List<MediaItem> items)
        {
            RemoveMediaItemsHandler handler = MediaItemsRemoveRequested;
            if (handler != null)
            {
                handler(sender, items);
            }
        }

        public void AddMediaItems(object sender, List<MediaItem> items, bool fullWipe)
        {
            AddMediaItemsHandler handler = MediaItemsAddRequested;
            if (handler != null)
            {
                handler(sender, items, fullWipe);
            }
        }

        public MediaItem RaiseMediaFileAddRequested(object sender, string fileName, bool projectItem, int charStart, int charEnd)
        {
            AddMediaFileHandler handler = MediaFileAddRequested;
            return handler != null ? handler(sender, fileName, projectItem, charStart, charEnd) : null;
        }

        public void RaiseMediaItemRemoveRequested(object sender, Guid itemID)
        {
            ItemIdHandler handler = MediaItemRemoveRequested;
            if (handler != null)
            {
                handler(sender, itemID);
            }
        }

        public List<MediaItem> RemoveImageItems(object sender, Guid charId)
        {
            MediaItemsByIdHandler handler = ImageItemsRemoveRequested;
            return handler != null ? handler(sender, charId) : null;
        }

        public MediaItem AddImageItem(object sender, Guid charId, string fileName, bool projectItem, int charStart, int charEnd)
        {
            AddMediaFileWithIdHandler handler = ImageItemAddRequested;
            return handler != null ? handler(sender, charId, fileName, projectItem, charStart, charEnd) : null;
        }

        public Image LoadImage(object sender, string filepath, bool fromProjFile)
        {
            LoadImageHandler handler = ImageLoadRequested;
            return handler != null ? handler(sender, filepath, fromProjFile) : null;
        }

        public void SetModified(object sender, bool dirty)
        {
            DirtyChangedHandler handler = ModifiedChanged;
            if (handler != null)
            {
                handler(sender, dirty);
            }
        }

        public CharacterItem RenameCharacter(object sender, bool addToEnd, RenameOptions options)
        {
            AddCharacterHandler handler = RenameCharacterRequested;
            return handler != null ? handler(sender, addToEnd, options) : null;
        }

        public void MoveCharacterUp(object sender, ActorView actor)
        {
            ActorViewChangedHandler handler = MoveCharacterUpRequested;
            if (handler != null)
            {
                handler(sender, actor);
            }
        }

        public void ChangeCharacter(object sender, ActorView actor)
        {
            ActorViewChangedHandler handler = ChangeCharacterRequested;
            if (handler != null)
            {
                handler(sender, actor);
            }
        }

        public void MergeCharacters(object sender, ActorView actor, bool silent)
        {
            ActorUpdatedHandler handler = MergeCharactersRequested;
            if (handler != null)
            {
                handler(sender, actor, silent);
            }
        }

        public void HighlightLines(object sender, ActorView actor)
        {
            ActorSelectedHandler handler = HighlightLinesRequested;
            if (handler != null)
            {
                handler(sender, actor);
            }
        }

        public SerializedColor ResolveCharacterColor(object sender, CharacterItem charItem, SerializedColor color)
        {
            CharacterColorHandler handler = CharacterColorRequested;
            return handler != null ? handler(sender, charItem, color) : color;
        }

        public void UpdateCharacterColor(object sender, SerializedColor oldColor, SerializedColor newColor)
        {
            ColorChangedHandler handler = CharacterColorChanged;
            if (handler != null)
            {
                handler(sender, oldColor, newColor);
            }
        }

        /// <summary>
        /// The line a script position lies on, counted in lines of the editor's font from the top of
        /// the text (a fraction where the position lies lower than a whole line).
        /// </summary>
        public float CharToLine(object sender, float charPos)
        {
            CharToLineHandler handler = CharToLineRequested;
            return handler != null ? handler(sender, charPos) : 0f;
        }

        /// <summary>
        /// The script position where the editor's line lineLoc starts.
        /// </summary>
        public int LineToChar(object sender, float lineLoc)
        {
            LineToCharHandler handler = LineToCharRequested;
            return handler != null ? handler(sender, lineLoc) : 0;
        }

        /// <summary>
        /// The editor's text moved: the height of its lines and how far it is scrolled, in pixels.
        /// </summary>
        public void ReportScroll(object sender, int lineHeight, int offset)
        {
            HeightOffsetHandler handler = EditorScrolled;
            if (handler != null)
            {
                handler(sender, lineHeight, offset);
            }
        }
    }
}
