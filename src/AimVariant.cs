/// <summary>
/// Values of VariantSelection.Variant; CakeSlice aims at hotspots by stick angle and highlights no
/// fallback.
/// </summary>
public static class AimVariant
{
	public const int CakeSlice = 2;
}
