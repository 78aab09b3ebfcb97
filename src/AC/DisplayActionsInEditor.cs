using UnityEngine;

namespace AC
{
	/** Specifies how to arrange a list of Actions in the Action List editor window. */
	[System.Serializable]
	public enum DisplayActionsInEditor
	{
		/** Arranged in a single, horizontal row. */
		ArrangedHorizontally,
		/** Arranged in a single, veritical column. */
		ArrangedVertically
	};

}
