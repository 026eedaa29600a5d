using System;
using System.Drawing;
using System.IO;

namespace ZalriDor.ScreenplayViewer.MediaTrack
{
	/// <summary>
	/// A picture shown while the script text it covers is read.
	/// </summary>
	[Serializable]
	public class ImageMediaItem : MediaItem
	{
		public ImageMediaItem()
			: base(MediaItemType.Image, 0, 0)
		{
		}

		/// <summary>
		/// A block over the item's lines with the picture's file name.
		/// </summary>
		public override void DrawItem(Graphics g, Rectangle rcBound, double scrollScale, int scrollOffset)
		{
			int startY = MediaTrackView.DisplayLocFromLineLoc(_startLoc, scrollScale, scrollOffset);
			int endY = MediaTrackView.DisplayLocFromLineLoc(_endLoc, scrollScale, scrollOffset);
			Rectangle rcItem = new Rectangle(rcBound.Left, startY, rcBound.Width, Math.Max(2, endY - startY));
			g.FillRectangle(Brushes.SteelBlue, rcItem);
			g.DrawString(Path.GetFileName(MediaFile), SystemFonts.DefaultFont, Brushes.White, rcItem);
			DrawFrameBorder(g, rcItem);
		}

		public override MediaItem Clone()
		{
			ImageMediaItem clone = new ImageMediaItem();
			CopyInnerData(clone);
			return clone;
		}

		public override void CopyTo(MediaItem targetItem)
		{
			CopyInnerData(targetItem);
		}
	}
}
