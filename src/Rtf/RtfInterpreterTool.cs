using System.IO;
using RtfPipe;
using Renvivik.Rtf.Converter.Image;

namespace Renvivik.Rtf.Support
{
	public static class RtfInterpreterTool
	{
		/// <summary>
		/// Reads an RTF field and hands each of its pictures to the image converter. Text that
		/// is not RTF throws.
		/// </summary>
		public static RtfDocument BuildDoc(TextReader reader, RtfImageConverter imageConverter)
		{
			string text = reader.ReadToEnd();
			var htmlSettings = new RtfHtmlSettings();
			htmlSettings.ImageUriGetter = imageConverter.ConvertImage;
			RtfPipe.Rtf.ToHtml(text, htmlSettings);
			return new RtfDocument(text);
		}
	}
}
