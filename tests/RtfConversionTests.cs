/*
 * Runs an RTF field through the converter window's steps and checks the HTML fragment and the JPEG
 * files saved for its pictures. BuildDoc saves the pictures first. RtfHtmlConverter then numbers
 * them again from 1 through the same adapter, so each img source names a saved file only while
 * both passes meet the pictures in the same order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Renvivik.Rtf.Converter.Html;
using Renvivik.Rtf.Converter.Image;
using Renvivik.Rtf.Support;
using Xunit;

namespace Renvivik.Rtf.Converters.Tests
{
	public class RtfConversionTests : IDisposable
	{
		private readonly string _ImagesPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

		/// <summary>
		/// xUnit builds a new instance for each test, so every test gets its own fresh folder,
		/// which Dispose deletes with its contents.
		/// </summary>
		public RtfConversionTests()
		{
			Directory.CreateDirectory(_ImagesPath);
		}

		public void Dispose()
		{
			Directory.Delete(_ImagesPath, true);
		}

		// The steps of ConvertRtfTextToHtml, as the window runs them for image ID 7.
		private string ConvertTheWindowsWay(string rtfString)
		{
			using (var ms = new MemoryStream(Encoding.Default.GetBytes(rtfString)))
			using (var sr = new StreamReader(ms, Encoding.Default))
			{
				// The JPEG encoder's first extension, lowercased, is ".jpg", so picture 1 is named
				// img0007-1.jpg.
				var imageAdapter = new RtfVisualImageAdapter("img0007-" + RtfVisualImageAdapter.DefaultFileNamePattern, ImageFormat.Jpeg);
				var settings = new RtfImageConvertSettings(imageAdapter);
				// Saved sizes follow picwgoal and pichgoal, not the PNG's own pixels.
				settings.ScaleImage = true;
				settings.ImagesPath = _ImagesPath;
				var doc = RtfInterpreterTool.BuildDoc(sr, new RtfImageConverter(settings));
				var htmlSettings = new RtfHtmlConvertSettings(imageAdapter);
				htmlSettings.ConvertScope = RtfHtmlConvertScope.NoneIndentLeft;
				return new RtfHtmlConverter(doc, htmlSettings).Convert();
			}
		}

		// A PNG of the given pixel size, shown at the given size in twips (15 twips to a pixel).
		private static string PngPicture(int width, int height, int widthGoal, int heightGoal)
		{
			using (var bitmap = new Bitmap(width, height))
			using (var ms = new MemoryStream())
			{
				bitmap.Save(ms, ImageFormat.Png);
				return string.Format(@"{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} {4}}}",
					width, height, widthGoal, heightGoal, BitConverter.ToString(ms.ToArray()).Replace("-", ""));
			}
		}

		[Fact]
		public void FieldBecomesFragmentWithItsPicturesSavedAsJpegAtTheShownSize()
		{
			string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Caf\'e9 {\b strong} text\par "
				+ PngPicture(10, 20, 600, 450) + PngPicture(8, 8, 300, 150) + @"\par}";

			string html = ConvertTheWindowsWay(rtf);

			Assert.Contains("Caf\u00e9", html);
			Assert.Contains("strong</", html);
			Assert.DoesNotContain("<html", html);
			Assert.DoesNotContain("<body", html);
			Assert.Contains("src=\"img0007-1.jpg\"", html);
			Assert.Contains("src=\"img0007-2.jpg\"", html);
			using (var first = Image.FromFile(Path.Combine(_ImagesPath, "img0007-1.jpg")))
			using (var second = Image.FromFile(Path.Combine(_ImagesPath, "img0007-2.jpg")))
			{
				Assert.Equal(ImageFormat.Jpeg, first.RawFormat);
				// The saved size comes from the shown size, not the 10 by 20 pixels: 600 / 15 = 40
				// and 450 / 15 = 30; for the second picture, 300 / 15 = 20 and 150 / 15 = 10.
				Assert.Equal(new Size(40, 30), first.Size);
				Assert.Equal(new Size(20, 10), second.Size);
			}
		}

		[Fact]
		public void TextThatIsNotRtfThrows()
		{
			// Any exception type passes; the test checks only that the conversion fails.
			Assert.ThrowsAny<Exception>(() => ConvertTheWindowsWay("plain text, not RTF"));
		}
	}
}
