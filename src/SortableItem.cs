/// <summary>
/// An item paired with the value it is sorted by (HotspotSelector).
/// </summary>
public class SortableItem<T1, T2>
{
	public readonly T1 item;
	public readonly T2 sortValue;

	public SortableItem(T1 _item, T2 _sortValue)
	{
		item = _item;
		sortValue = _sortValue;
	}
}
