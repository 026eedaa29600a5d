/*
 * Voice-over media-track item that paints itself as a band spanning its start and end locations: a
 * gray rectangle, an anti-aliased sine wave, and the file name drawn rotated 90 degrees. The
 * shortened label and its measured size are cached across draws, and LengthChanged clears them so
 * the next draw fits the label again. Clone and CopyTo copy the base data through CopyInnerData,
 * then the voice-over ID.
 */
using System;
using System.Drawing;
using System.IO;

using System.Windows.Forms;

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
    [Serializable]
    public class VoiceOverMediaItem : MediaItem
    {
        /// <summary>
        /// SizeF.Empty means the label has to be fitted and measured again on the next draw.
        /// </summary>
        private SizeF _textMeasure = SizeF.Empty;
        private string _textToUse = string.Empty;
        private Font _font = new Font(FontFamily.GenericSansSerif, 8.25f);

        private string _mvVoiceOverID = string.Empty;

        #region Constructors    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -

        public VoiceOverMediaItem()
            : base(MediaItemType.VoiceOver, 0, 0)
        {
        }

        public VoiceOverMediaItem(string mediaFile, bool projectFile, int charStart, int charEnd)
            : base(MediaItemType.VoiceOver, charStart, charEnd)
        {
            _mediaFile = mediaFile;
            _projectFile = projectFile;
        }

        #endregion

        #region Public Properties    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -

        public string MVVoiceOverID
        {
            get
            {
                return _mvVoiceOverID;
            }
            set
            {
                _mvVoiceOverID = value;
            }
        }

        #endregion

        ~VoiceOverMediaItem()
        {
        }

        #region Interface implementation    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -    -

        public override void DrawItem(Graphics g, Rectangle rcBound, double scrollScale, int scrollOffset)
        {
            int startY = MediaTrackView.DisplayLocFromLineLoc(_startLoc, scrollScale, scrollOffset);
            int endY = MediaTrackView.DisplayLocFromLineLoc(_endLoc, scrollScale, scrollOffset);
            // The band's height is endY - startY, taken from the scroll-adjusted display positions
            // of the start and end locations.
            Rectangle rcItem = new Rectangle(rcBound.Left, startY, rcBound.Width, endY - startY);

            g.FillRectangle(Brushes.LightSlateGray, rcItem);

            // Draw a sine wave
            float waveLength = rcItem.Width / 2;
            // These use integer division: a width of 30 gives waveLength 15, xOffset 20 and
            // waveHeight 5, so the wave is centred two-thirds of the way across.
            float xOffset = rcItem.Width * 2 / 3;
            float waveHeight = waveLength / 3.0f;

            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();

            float lastY = rcItem.Top;
            // The first segment starts from this point at the top edge, not from a point on the
            // wave.
            float lastX = waveLength + rcItem.Left;

            // One point per pixel row, and the bottom row is included.
            for (int row = 0; row <= rcItem.Height; ++row)
            {
                float pointY = row + rcItem.Top;
                // The argument row / 15.5 * 16π completes one sine cycle every 1.9375 rows.
                float pointX = (float)(Math.Sin(((float)row / 15.5f) * 16 * Math.PI)) * waveHeight + xOffset + rcItem.Left;

                gp.AddLine(lastX, lastY, pointX, pointY);

                lastX = pointX;
                lastY = pointY;
            }

            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawPath(Pens.LightGray, gp);
            gp.Dispose();
            // The Graphics object is shared with the caller, so smoothing is set back after the
            // wave is drawn.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

            if (_textMeasure == SizeF.Empty)
            {
                _textToUse = MediaFile;
                // The bare file name is shown only when the file exists; otherwise the whole
                // MediaFile string is used.
                if (File.Exists(MediaFile))
                {
                    _textToUse = new FileInfo(MediaFile).Name;
                }

                _textMeasure = g.MeasureString(_textToUse, _font);

                // After the rotation the label runs along the band's height. Each pass drops four
                // characters and adds "...", so "abcdefgh" becomes "abcd..." and then "abc...". At
                // four characters or fewer the label becomes empty, which measures as zero width
                // and ends the loop.
                while (_textMeasure.Width > rcItem.Height)
                {
                    if (_textToUse.Length > 4)
                    {
                        _textToUse = _textToUse.Substring(0, _textToUse.Length - 4) + "...";
                    }
                    else
                    {
                        _textToUse = string.Empty;
                    }

                    _textMeasure = g.MeasureString(_textToUse, _font);
                }
            }
            g.RotateTransform(90);

            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // Under the 90-degree rotation, drawing x runs down the screen and screen x maps to
            // negative drawing y, so y is negated when the label is centred.
            int x = (int)(rcItem.Height / 2 - _textMeasure.Width / 2) + rcItem.Y + 2;
            int y = (int)(rcItem.Width / 2 - _textMeasure.Height / 2) + rcItem.X + 4;
            g.DrawString(_textToUse, _font, Brushes.Yellow, x, -y);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

            // This clears the rotation before the border is drawn in screen coordinates.
            g.ResetTransform();
            DrawFrameBorder(g, rcItem);
        }

        protected override void LengthChanged()
        {
            _textMeasure = SizeF.Empty;
        }

        /// <summary>
        /// Clone the current instance.
        /// </summary>
        /// <returns>A copy of the current instance.</returns>
        public override MediaItem Clone()
        {
            VoiceOverMediaItem clone = new VoiceOverMediaItem();

            CopyInnerData(clone);

            clone.MVVoiceOverID = _mvVoiceOverID;

            return clone;
        }

        public override void CopyTo(MediaItem targetItem)
        {
            // The base data and the voice-over ID are written into the existing target rather than
            // into a new instance.
            VoiceOverMediaItem target = targetItem as VoiceOverMediaItem;

            CopyInnerData(target);

            target.MVVoiceOverID = _mvVoiceOverID;
        }
        #endregion
    }
}
