using System;
using System.ComponentModel;

namespace FtpCopy
{
	/// <summary>
	/// One exclude pattern of a profile: a folder whose name contains it is skipped.
	/// </summary>
	[Serializable]
	public class ExcludeItem
	{
		private string exclude;

		[DisplayName("Exclude pattern")]
		public string Exclude
		{
			get { return exclude; }
			set { exclude = value; }
		}
	}
}
