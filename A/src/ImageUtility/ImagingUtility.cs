using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ImageUtility
{
	/// <summary>
	/// Pictures whose EXIF orientation tag says how they are to be turned to be seen upright.
	/// </summary>
	public sealed class ImagingUtility
	{
		private const int OrientationTag = 0x0112;

		public static readonly ImagingUtility Instance = new ImagingUtility();

		/// <summary>
		/// How the picture in the file is to be turned to be seen upright: RotateNoneFlipNone when
		/// it needs nothing, or when the file is not a JPEG or TIFF picture (the formats that carry
		/// the tag).
		/// </summary>
		public RotateFlipType GetRotation(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext != ".jpg" && ext != ".jpeg" && ext != ".tif" && ext != ".tiff")
			{
				return RotateFlipType.RotateNoneFlipNone;
			}
			using (FileStream stream = File.OpenRead(file))
			using (Image image = Image.FromStream(stream, false, false))
			{
				return GetRotation(image);
			}
		}

		/// <summary>
		/// Writes the picture in src to dst turned upright, in its own format, without the tag.
		/// </summary>
		public void NormalizeImageRotation(string src, string dst)
		{
			using (Image image = Image.FromFile(src))
			{
				ImageFormat format = image.RawFormat;
				image.RotateFlip(GetRotation(image));
				if (Array.IndexOf(image.PropertyIdList, OrientationTag) >= 0)
				{
					image.RemovePropertyItem(OrientationTag);
				}
				image.Save(dst, format);
			}
		}

		private static RotateFlipType GetRotation(Image image)
		{
			if (Array.IndexOf(image.PropertyIdList, OrientationTag) < 0)
			{
				return RotateFlipType.RotateNoneFlipNone;
			}
			switch (BitConverter.ToUInt16(image.GetPropertyItem(OrientationTag).Value, 0))
			{
				case 2: return RotateFlipType.RotateNoneFlipX;
				case 3: return RotateFlipType.Rotate180FlipNone;
				case 4: return RotateFlipType.RotateNoneFlipY;
				case 5: return RotateFlipType.Rotate90FlipX;
				case 6: return RotateFlipType.Rotate90FlipNone;
				case 7: return RotateFlipType.Rotate270FlipX;
				case 8: return RotateFlipType.Rotate270FlipNone;
				default: return RotateFlipType.RotateNoneFlipNone;
			}
		}
	}
}
