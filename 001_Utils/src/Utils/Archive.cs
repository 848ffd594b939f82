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
