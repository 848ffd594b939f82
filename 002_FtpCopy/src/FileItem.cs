using System;

namespace FtpCopy
{
	/// <summary>
	/// A local file or folder as last seen: its full path is the key of the comparison, and size
	/// and last write time tell whether it changed.
	/// </summary>
	[Serializable]
	public class FileItem
	{
		private string fileName;
		private bool directory;
		private long size;
		private DateTime lastWriteTime;

		public FileItem(System.IO.FileInfo fi)
		{
			fileName = fi.FullName;
			directory = (fi.Attributes & System.IO.FileAttributes.Directory) == System.IO.FileAttributes.Directory;
			if (!directory)
				size = fi.Length;
			lastWriteTime = fi.LastWriteTime;
		}

		public string FileName
		{
			get { return fileName; }
		}

		public bool Directory
		{
			get { return directory; }
		}

		public bool Equal(FileItem f)
		{
			return size == f.size && lastWriteTime == f.lastWriteTime;
		}
	}
}
