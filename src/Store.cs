/// <summary>
/// Three app stores; a test switches Locks.store to change the more-games link.
/// </summary>
public enum Store
{
	iOS,
	GooglePlay,
	Amazon
}
