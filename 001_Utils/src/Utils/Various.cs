/*
 * Small helpers shared by the library and its callers: the progress delegate and the wait cursor.
 */
using System.Windows.Forms;

namespace Utils
{
	public class Various
	{
		public delegate void ProgressChange(int percent);

		public static void SetMouseCursorWaiting(bool waiting)
		{
			Cursor.Current = waiting ? Cursors.WaitCursor : Cursors.Default;
		}
	}
}
