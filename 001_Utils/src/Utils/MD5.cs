/*
 * Computes an MD5 checksum of a file's contents and returns it as hex text.
 */
using System;
using System.Security.Cryptography;
using System.IO;


namespace Utils
{
	public class MD5
	{
		
		public static string GetMD5( string path )
		{
			// http://support.microsoft.com/kb/307020
			//            C# example that gives an MD5 checksum of a local file                     

			byte[] rHash;
			string result = "";

			try { 
				//  Open the file; it and the hash provider are released even when reading fails
				using (FileStream objFile = new FileStream(
					path,
					FileMode.Open,
					FileAccess.Read))
				using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
				{
					rHash = md5.ComputeHash(objFile);
		
					// Gives two uppercase hex digits per byte, separated by hyphens, so the 16-byte
					// hash becomes a 47-character string.
					result = BitConverter.ToString(rHash);
				}
			} catch (Exception ex) {
				LogClass.Log.AddLog(ex.Message, true);
			}

			// On any failure the error is logged and the empty string is returned.
			return result;
		}
		
	}
}
