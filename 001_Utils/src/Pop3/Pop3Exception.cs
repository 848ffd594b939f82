/*
 * An application exception for POP3 errors, with an optional message.
 */
using System;

namespace Pop3
{
	public class Pop3Exception : ApplicationException
	{
		public Pop3Exception()
		{
		}
		
		public Pop3Exception(string ErrorMessage):base(ErrorMessage)
		{
		}

	}
}
