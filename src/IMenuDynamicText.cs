/// <summary>
/// Marks a script that fills menu text at runtime.
/// </summary>
public interface IMenuDynamicText
{
}
