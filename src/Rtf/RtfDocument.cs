namespace Renvivik.Rtf.Support
{
	/// <summary>An RTF field that RtfInterpreterTool has read and whose pictures it has saved.</summary>
	public class RtfDocument
	{
		public RtfDocument(string text)
		{
			Text = text;
		}

		public string Text { get; private set; }
	}
}
