/*
 * Zips a working folder the way the converter window does, then reads the zip back with
 * System.IO.Compression. Every file except the .ldb lock file must come out as an entry with
 * identical bytes. Opening the finished zip again with CreateNew must fail.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Xunit;
using ZipArchive = Renvivik.ZipFileArchive.ZipArchive;

namespace Renvivik.Rtf.Converters.Tests
{
	public class ZipArchiveTests
	{
		[Fact]
		public void WorkingFolderIsZippedWithoutTheLockFileAndCreateNewRefusesAnExistingZip()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string zipFile = folder + ".zip";
			try
			{
				// 27 characters repeated 200 times give 5400 repetitive bytes, which deflate must
				// shrink below 540.
				byte[] database = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("questions and QuesContents ", 200)));
				File.WriteAllBytes(Path.Combine(folder, "test_Web.tol"), database);
				File.WriteAllText(Path.Combine(folder, "Converter.version"), "<Version />");
				File.WriteAllBytes(Path.Combine(folder, "img0001-1.jpg"), new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
				File.WriteAllText(Path.Combine(folder, "test_Web.ldb"), "lock");

				// The loop of CreateZipFile, as the window runs it.
				using (ZipArchive zipTol = ZipArchive.OpenOnFile(zipFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, false))
				{
					foreach (FileInfo fi in new DirectoryInfo(folder).EnumerateFiles())
					{
						// The comparison ignores case, so a .LDB file is skipped too.
						if (!fi.Extension.Equals(".ldb", StringComparison.CurrentCultureIgnoreCase))
						{
							var zfi = zipTol.AddFile(fi.Name, ZipArchive.CompressionMethodEnum.Deflated, ZipArchive.DeflateOptionEnum.Normal);
							using (var fileInZip = zfi.GetStream(FileMode.Open, FileAccess.ReadWrite))
							using (var docStream = new FileStream(fi.FullName, FileMode.Open))
							{
								docStream.CopyTo(fileInZip);
							}
						}
					}
				}

				// Disposing the wrapper at the end of the using block wrote the archive, so it can
				// be read here.
				using (var zip = new System.IO.Compression.ZipArchive(File.OpenRead(zipFile), ZipArchiveMode.Read))
				{
					// EnumerateFiles gives no set order, so the names are sorted ordinally before
					// the comparison.
					Assert.Equal(new[] { "Converter.version", "img0001-1.jpg", "test_Web.tol" }, zip.Entries.Select(entry => entry.FullName).OrderBy(name => name, StringComparer.Ordinal));
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						using (var data = new MemoryStream())
						using (var entryStream = entry.Open())
						{
							entryStream.CopyTo(data);
							Assert.Equal(File.ReadAllBytes(Path.Combine(folder, entry.FullName)), data.ToArray());
						}
					}
					ZipArchiveEntry tol = zip.GetEntry("test_Web.tol");
					Assert.True(tol.CompressedLength < tol.Length / 10);
				}

				// FileMode.CreateNew throws IOException when the file already exists.
				Assert.Throws<IOException>(() => ZipArchive.OpenOnFile(zipFile, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, false));
			}
			finally
			{
				Directory.Delete(folder, true);
				File.Delete(zipFile);
			}
		}
	}
}
