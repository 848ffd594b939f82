using System;

namespace FtpCopy
{
	/// <summary>
	/// One exclude pattern of a profile: a folder whose name contains it is skipped.
	/// </summary>
	[Serializable]
	public class ExcludeItem
	{
		private string exclude;

		public string Exclude
		{
			get { return exclude; }
			set { exclude = value; }
		}
	}
}
