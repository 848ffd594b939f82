using System;

namespace UsbEject.Library
{
	#region Flagsattribute enums

	/// <summary>The capabilities of a hardware device (USB based).</summary>
	[Flags]
	public enum DeviceCapabilities
	{
		/// <summary>No specific hardware device capability.</summary>
		Unknown = 0x0,
		/// <summary>Device can be locked.</summary>
		LockSupported = 0x1,
		/// <summary>Device can be ejected.</summary>
		EjectSupported = 0x2,
		/// <summary>Device is removable.</summary>
		Removable = 0x4,
		/// <summary>Device is a docking device.</summary>
		DockDevice = 0x8,
		/// <summary>Device has a unique id.</summary>
		UniqueId = 0x10,
		/// <summary>Device can be silently installed.</summary>
		SilentInstall = 0x20,
		/// <summary>Device has raw capability.</summary>
		RawDeviceOk = 0x40,
		/// <summary>Device is safe during surprise removal.</summary>
		SurpriseRemovalOk = 0x80,
		/// <summary>Device is hardware disabled.</summary>
		HardwareDisabled = 0x100,
		/// <summary>Device is a non-dynamic disk.</summary>
		NonDynamic = 0x200
	}

	#endregion
}
