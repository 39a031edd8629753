/// <summary>
/// Quality levels; tests expect High for a 2048x1536 display at 264 dpi.
/// </summary>
public enum Quality
{
	High,
	Highest
}
