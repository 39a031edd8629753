/// <summary>
/// Device kinds; tests expect 1280x720 at 320 dpi to read as AndroidPhone.
/// </summary>
public enum Device
{
	AndroidPhone,
	AndroidTablet,
	iPad
}
