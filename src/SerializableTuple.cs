/// <summary>
/// A pair that the engine can serialise, unlike System.Tuple.
/// </summary>
[System.Serializable]
public class SerializableTuple<T1, T2>
{
	public T1 Item1;
	public T2 Item2;

	public SerializableTuple(T1 _Item1, T2 _Item2)
	{
		Item1 = _Item1;
		Item2 = _Item2;
	}
}
