/// <summary>
/// Ids of the global variables that the code reads by id.
/// </summary>
public enum GlobalVar
{
	g_Weather = 1
}
