using Renvivik.Rtf.Converter.Image;

namespace Renvivik.Rtf.Converter.Html
{
	public class RtfHtmlConvertSettings
	{
		public RtfHtmlConvertSettings(RtfVisualImageAdapter imageAdapter)
		{
			ImageAdapter = imageAdapter;
		}

		/// <summary>Names the image file that each picture's img element points to.</summary>
		public RtfVisualImageAdapter ImageAdapter { get; private set; }

		public RtfHtmlConvertScope ConvertScope { get; set; }
	}
}
