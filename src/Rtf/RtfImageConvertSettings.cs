namespace Renvivik.Rtf.Converter.Image
{
	public class RtfImageConvertSettings
	{
		public RtfImageConvertSettings(RtfVisualImageAdapter imageAdapter)
		{
			ImageAdapter = imageAdapter;
		}

		public RtfVisualImageAdapter ImageAdapter { get; private set; }

		/// <summary>When true, pictures are saved at the size the RTF shows them at, else at their own pixel size.</summary>
		public bool ScaleImage { get; set; }

		public string ImagesPath { get; set; }
	}
}
