/*
 * The browser inside WebSpace: a WebBrowser that passes its status text on to the WebSpace that
 * hosts it.
 */
using System;
using System.Windows.Forms;

namespace Utils
{
	public class MyWebControl : WebBrowser
	{
		private WebSpace webSpace;

		public void SetWebSpace(WebSpace webSpace)
		{
			this.webSpace = webSpace;
		}

		protected override void OnStatusTextChanged(EventArgs e)
		{
			base.OnStatusTextChanged(e);
			if (webSpace != null)
				webSpace.SetStatus(StatusText);
		}
	}
}
