using System.Drawing.Imaging;
using System.Linq;

namespace Renvivik.Rtf.Converter.Image
{
	/// <summary>
	/// Names the image files of one RTF field. In the pattern, {0} is the picture's number
	/// within the field, counting from 1, and {1} the extension of the target format.
	/// </summary>
	public class RtfVisualImageAdapter
	{
		public const string DefaultFileNamePattern = "{0}{1}";

		private readonly string _FileNamePattern;
		private readonly string _FileExtension;

		public RtfVisualImageAdapter(string fileNamePattern, ImageFormat targetFormat)
		{
			_FileNamePattern = fileNamePattern;
			TargetFormat = targetFormat;
			// The encoder lists its extensions as "*.JPG;*.JPEG;...": the first one is used.
			ImageCodecInfo encoder = ImageCodecInfo.GetImageEncoders().First(codec => codec.FormatID == targetFormat.Guid);
			_FileExtension = encoder.FilenameExtension.Split(';')[0].TrimStart('*').ToLowerInvariant();
		}

		public ImageFormat TargetFormat { get; private set; }

		public string ResolveFileName(int imageNumber)
		{
			return string.Format(_FileNamePattern, imageNumber, _FileExtension);
		}
	}
}
