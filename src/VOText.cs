using UnityEngine.UI;

/// <summary>
/// A Text that shows a prefix before whatever text it is given, e.g. a bullet before a dialogue
/// option.
/// </summary>
public class VOText : Text
{
	private string prefix = "";

	public string Prefix
	{
		get { return prefix; }
		set
		{
			string current = base.text;
			string body = current.StartsWith(prefix) ? current.Substring(prefix.Length) : current;
			prefix = value;
			text = body;
		}
	}

	public override string text
	{
		get { return base.text; }
		set
		{
			value = value ?? "";
			base.text = value.StartsWith(prefix) ? value : prefix + value;
		}
	}
}
