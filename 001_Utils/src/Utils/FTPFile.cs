/*
 * One entry of a remote folder listing, as FTPAccess.GetFileInfos returns it; the folder browser's
 * list shows its name.
 */
namespace Utils
{
	public class FTPFile
	{
		private EnterpriseDT.Net.Ftp.FTPFile file;

		public FTPFile(EnterpriseDT.Net.Ftp.FTPFile file)
		{
			this.file = file;
		}

		public string Name { get { return file.Name; } }
		public bool Dir { get { return file.Dir; } }
		public long Size { get { return file.Size; } }

		public override string ToString()
		{
			return Name;
		}
	}
}
