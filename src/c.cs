/// <summary>
/// An item paired with the value it is sorted by (HotspotSelector).
/// </summary>
public class c<T1, T2>
{
	public readonly T1 h;
	public readonly T2 sortValue;

	public c(T1 _h, T2 _sortValue)
	{
		h = _h;
		sortValue = _sortValue;
	}
}
