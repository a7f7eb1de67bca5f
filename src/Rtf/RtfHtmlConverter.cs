using RtfPipe;
using Renvivik.Rtf.Support;

namespace Renvivik.Rtf.Converter.Html
{
	public class RtfHtmlConverter
	{
		private readonly RtfDocument _Document;
		private readonly RtfHtmlConvertSettings _Settings;

		public RtfHtmlConverter(RtfDocument document, RtfHtmlConvertSettings settings)
		{
			_Document = document;
			_Settings = settings;
		}

		/// <summary>
		/// Returns the HTML of the document. The pictures are numbered in the same order as
		/// RtfImageConverter saved them, so each img points to the file written for it.
		/// </summary>
		public string Convert()
		{
			int imageNumber = 0;
			var htmlSettings = new RtfHtmlSettings();
			htmlSettings.ImageUriGetter = picture => _Settings.ImageAdapter.ResolveFileName(++imageNumber);
			if (_Settings.ConvertScope == RtfHtmlConvertScope.Document)
			{
				htmlSettings = htmlSettings.WithFullDocument();
			}
			return RtfPipe.Rtf.ToHtml(_Document.Text, htmlSettings);
		}
	}
}
