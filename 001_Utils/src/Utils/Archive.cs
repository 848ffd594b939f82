using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Zip;

namespace Utils
{
	#region Event Delegates

	/// <summary>
	/// The delegate that is used to handle the MissingVolume event
	/// </summary>
	public delegate void MissingVolumeHandler(object sender, MissingVolumeEventArgs e);

	public delegate void PasswordRequiredHandler(object sender, PasswordRequiredEventArgs e);

	/// <summary>
	/// The delegate that is used to handle the DataAvailable event
	/// </summary>
	public delegate void DataAvailableHandler(object sender, DataAvailableEventArgs e);

	public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);

	/// <summary>
	/// The delegate that is used to handle the NewVolume event
	/// </summary>
	public delegate void NewVolumeHandler(object sender, NewVolumeEventArgs e);

	public delegate void NewFileHandler(object sender, NewFileEventArgs e);
	#endregion
}

namespace Utils
{
	#region Event Arguments

	public class MissingVolumeEventArgs : System.EventArgs
	{
	}

	public class PasswordRequiredEventArgs : System.EventArgs
	{
	}

	public class DataAvailableEventArgs : System.EventArgs
	{
	}

	/// <summary>
	/// How far the extraction of one archive entry has got.
	/// </summary>
	public class ExtractionProgressEventArgs : System.EventArgs
	{
		public ExtractionProgressEventArgs(string fileName, long fileSize, long bytesExtracted)
		{
			FileName = fileName;
			FileSize = fileSize;
			BytesExtracted = bytesExtracted;
		}

		public string FileName { get; private set; }
		public long FileSize { get; private set; }
		public long BytesExtracted { get; private set; }

		public double PercentComplete
		{
			get { return FileSize > 0 ? 100.0 * BytesExtracted / FileSize : 100.0; }
		}
	}

	public class NewVolumeEventArgs : System.EventArgs
	{
	}

	public class NewFileEventArgs : System.EventArgs
	{
	}

	#endregion
}
