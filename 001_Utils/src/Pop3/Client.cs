/*
 * Declares delegates for trace and warning callbacks, plus the POP3 connection-state enum.
 */
using System.Net;

namespace Pop3
{
	public delegate void TraceHandler(string TraceText);
	public delegate void WarningHandler(string WarningText, string Response);
	public enum Pop3ConnectionStateEnum { None, Disconnected, Authorization, Connected, Closed }

}
