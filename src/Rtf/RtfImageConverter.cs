using System;
using System.Drawing;
using System.IO;
using RtfPipe;

namespace Renvivik.Rtf.Converter.Image
{
	/// <summary>
	/// Saves the pictures of one RTF field, in the order they come, into ImagesPath in the
	/// adapter's target format and under the adapter's names.
	/// </summary>
	public class RtfImageConverter
	{
		private readonly RtfImageConvertSettings _Settings;
		private int _ImageCount = 0;

		public RtfImageConverter(RtfImageConvertSettings settings)
		{
			_Settings = settings;
		}

		/// <summary>Saves the picture and returns the name of the file written.</summary>
		public string ConvertImage(Picture picture)
		{
			string fileName = _Settings.ImageAdapter.ResolveFileName(++_ImageCount);
			using (var ms = new MemoryStream(picture.Bytes))
			using (var image = System.Drawing.Image.FromStream(ms))
			{
				Size size = image.Size;
				if (_Settings.ScaleImage)
				{
					size = new Size((int)Math.Round(picture.Width.ToPx()), (int)Math.Round(picture.Height.ToPx()));
				}
				using (var bitmap = new Bitmap(image, size))
				{
					bitmap.Save(Path.Combine(_Settings.ImagesPath, fileName), _Settings.ImageAdapter.TargetFormat);
				}
			}
			return fileName;
		}
	}
}
