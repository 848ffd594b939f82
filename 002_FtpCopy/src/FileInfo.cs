namespace FtpCopy
{
	/// <summary>
	/// A remote folder in the Used Space tree: its path, its parent and the bytes under it.
	/// </summary>
	public class FileInfo
	{
		private FileInfo parentDir;
		private long mySize;
		private string path;

		public FileInfo ParentDir
		{
			get { return parentDir; }
			set { parentDir = value; }
		}

		public long MySize
		{
			get { return mySize; }
			set { mySize = value; }
		}

		public string Path
		{
			get { return path; }
			set { path = value; }
		}
	}
}
