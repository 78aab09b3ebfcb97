using System;
using UnityEngine;

namespace AC
{
	/** What is currently being dragged. */
	[System.Serializable]
	public enum DragState { None, Player, Inventory, PreInventory, Menu, ScreenArrows, Moveable, _Camera };

}
