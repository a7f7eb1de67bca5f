using System;
using System.IO;
using System.IO.Compression;

namespace Renvivik.ZipFileArchive
{
	/// <summary>
	/// A zip file, written over System.IO.Compression. Entries are held until Dispose, which
	/// writes the archive and closes the file.
	/// </summary>
	public class ZipArchive : IDisposable
	{
		public enum CompressionMethodEnum
		{
			Deflated
		}

		public enum DeflateOptionEnum
		{
			Normal
		}

		private readonly System.IO.Compression.ZipArchive _Archive;

		private ZipArchive(System.IO.Compression.ZipArchive archive)
		{
			_Archive = archive;
		}

		/// <summary>
		/// Opens the file with the given mode, access and share. A streaming archive is only
		/// written from start to end; otherwise it is updated in place.
		/// </summary>
		public static ZipArchive OpenOnFile(string path, FileMode mode, FileAccess access, FileShare share, bool streaming)
		{
			var stream = new FileStream(path, mode, access, share);
			return new ZipArchive(new System.IO.Compression.ZipArchive(stream, streaming ? ZipArchiveMode.Create : ZipArchiveMode.Update));
		}

		/// <summary>Adds an entry. Deflated with the Normal option is what System.IO.Compression calls Optimal.</summary>
		public ZipFileInfo AddFile(string name, CompressionMethodEnum compressionMethod, DeflateOptionEnum deflateOption)
		{
			return new ZipFileInfo(_Archive.CreateEntry(name, CompressionLevel.Optimal));
		}

		public void Dispose()
		{
			_Archive.Dispose();
		}
	}

	public class ZipFileInfo
	{
		private readonly ZipArchiveEntry _Entry;

		internal ZipFileInfo(ZipArchiveEntry entry)
		{
			_Entry = entry;
		}

		/// <summary>Gives the stream that the entry's data is written into.</summary>
		public Stream GetStream(FileMode mode, FileAccess access)
		{
			return _Entry.Open();
		}
	}
}
