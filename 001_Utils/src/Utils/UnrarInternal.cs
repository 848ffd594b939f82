/*
 * Reads a RAR archive entry by entry through SharpCompress: Open, then each ReadHeader moves to
 * the next entry and Extract writes it under DestinationPath, raising ExtractionProgress as its
 * bytes are written.
 */
using System.IO;
using SharpCompress.Readers;
using SharpCompress.Readers.Rar;

namespace Utils
{
	public class UnrarInternal
	{
		public enum OpenMode { Extract }

		private string archivePath;
		private RarReader reader;

		public string DestinationPath { get; set; }

		public event ExtractionProgressHandler ExtractionProgress;

		public UnrarInternal(string archivePath)
		{
			this.archivePath = archivePath;
		}

		public void Open(OpenMode mode)
		{
			// The archive file is closed together with the reader.
			reader = RarReader.Open(archivePath, new ReaderOptions { LeaveStreamOpen = false });
		}

		/// <summary>
		/// False when no entry is left; the archive is closed then.
		/// </summary>
		public bool ReadHeader()
		{
			if (reader.MoveToNextEntry())
				return true;
			Close();
			return false;
		}

		public void Close()
		{
			if (reader != null)
				reader.Dispose();
			reader = null;
		}

		public void Extract()
		{
			RarReaderEntry entry = reader.Entry;
			string path = Path.Combine(DestinationPath, entry.Key.Replace('\\', Path.DirectorySeparatorChar));
			if (entry.IsDirectory)
			{
				Directory.CreateDirectory(path);
				return;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			using (Stream src = reader.OpenEntryStream())
			using (FileStream dst = File.Create(path))
			{
				byte[] buffer = new byte[65536];
				long done = 0;
				int n;
				while ((n = src.Read(buffer, 0, buffer.Length)) > 0)
				{
					dst.Write(buffer, 0, n);
					done += n;
					if (ExtractionProgress != null)
						ExtractionProgress(this, new ExtractionProgressEventArgs(entry.Key, entry.Size, done));
				}
			}
		}
	}
}
