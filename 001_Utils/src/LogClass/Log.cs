/*
 * The library's log and progress: each call goes to the ILogReceiver that the caller hands in
 * through Receiver. With none, log lines go to the console (errors marked) and DoEvents lets the
 * Windows Forms message loop run.
 */
using System;
using System.Windows.Forms;
using Utils;

namespace LogClass
{
	public static class Log
	{
		public static ILogReceiver Receiver { get; set; }

		public static void AddLog(string msg)
		{
			AddLog(msg, false);
		}

		public static void AddLog(string msg, bool isError)
		{
			if (Receiver != null)
				Receiver.AddLog(msg, isError);
			else
				Console.WriteLine(isError ? "ERROR: " + msg : msg);
		}

		public static void DoEvents()
		{
			if (Receiver != null)
				Receiver.DoEvents();
			else
				Application.DoEvents();
		}

		public static void PrgInit(long size)
		{
			if (Receiver != null) Receiver.PrgInit(size);
		}

		public static void PrgChange(long p)
		{
			if (Receiver != null) Receiver.PrgChange(p);
		}

		public static void PrgDone()
		{
			if (Receiver != null) Receiver.PrgDone();
		}
	}
}
