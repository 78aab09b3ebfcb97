/// <summary>
/// Two-value choice: Above is 0 and Below is 1.
/// </summary>
public enum TextOffset
{
	Above,
	Below
}
