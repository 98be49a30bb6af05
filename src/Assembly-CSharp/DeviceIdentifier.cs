// The stable identifier of this device, the user ID that analytics, support and the EULA show.
public static class DeviceIdentifier
{
	// The flag is the identifier plug-in's option; the game always passes false.
	public static string generateDeviceUniqueIdentifier(bool option)
	{
		return CommonMethods.GetDeviceID();
	}
}
