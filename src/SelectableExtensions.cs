using AC;
using UnityEngine.UI;

public static class SelectableExtensions
{
	/// <summary>
	/// Support explicit nav overrides for when importing from ui-x
	/// </summary>
	public static Selectable GetNavInteractable(this Selectable selectable, Selectable explicitSelectable,
		Selectable autoFoundSelectable)
	{
		// Falls back to the automatic choice when the explicit target is null, not interactable or
		// inactive.
		if (explicitSelectable != null && explicitSelectable.interactable && explicitSelectable.IsActive())
		{
			return explicitSelectable;
		}

		return autoFoundSelectable;
	}
}
