namespace Renvivik.Rtf.Converter.Html
{
	public enum RtfHtmlConvertScope
	{
		/// <summary>A whole HTML document, with html and body.</summary>
		Document,
		/// <summary>A bare HTML fragment without document-level wrapping.</summary>
		NoneIndentLeft
	}
}
