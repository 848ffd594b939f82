using System.Windows.Forms;

namespace FtpCopy
{
	/// <summary>
	/// One line of the Files tab: an operation on a remote path found by Find Changes.
	/// </summary>
	public class CommandItem
	{
		private string src, dst, oper, operStr, sortString;

		public string Src
		{
			get { return src; }
			set { src = value; }
		}

		public string Dst
		{
			get { return dst; }
			set { dst = value; }
		}

		public string Oper
		{
			get { return oper; }
			set { oper = value; }
		}

		public string OperStr
		{
			get { return operStr; }
			set { operStr = value; }
		}

		public string SortString
		{
			get { return sortString; }
			set { sortString = value; }
		}

		/// <summary>
		/// Source, Destination and Type columns, checked so that Publish runs it.
		/// </summary>
		public ListViewItem CreateListViewItem()
		{
			ListViewItem lvi = new ListViewItem(new string[] { src, dst, operStr });
			lvi.Tag = this;
			lvi.Checked = true;
			return lvi;
		}
	}
}
