namespace AC
{

	/**
	 * The available Action categories.
	 */
	[System.Serializable]
	public enum ActionCategory
	{
		/** ActionList: Actions relating to ActionList assets, used when an asset needs running. */
		ActionList,
		/** Camera: Actions relating to the movement of cameras. */
		Camera,
		/** Character: Actions relating to the movement of Characters. */
		Character,
		/** Container: Actions relating to Containers. */
		Container,
		/** Dialogue: Actions relating to Conversations and Dialogue. */
		Dialogue,
		/** Document: Actions relating to game Documents and pop-up texts. */
		Document,
		/** Engine: Actions relating to the game engine itself, the scene and Mecanim animations. */
		Engine,
		/** Hotspot: Actions relating to Hotspots. */
		Hotspot,
		/** Input: Actions relating to input manipulation, including cursor, keyboard and mouse. */
		Input,
		/** Inventory: Actions relating to the Player's Inventory of items. */
		Inventory,
		/** Menu: Actions relating to interface Menus. */
		Menu,
		/** Movable: Actions relating to Moveable objects. */
		Moveable,
		/** Object: Actions relating to objects. */
		Object,
		/** Player: Actions relating to the Player. */
		Player,
		/** Save: Actions relating to Save states, including export, import, load and save. */
		Save,
		/** Scene: Actions relating to the loading and unloading of scenes. */
		Scene,
		/** Sound: Actions relating to playing Sound and Music. */
		Sound,
		/** ThirdParty: Actions that work with third-party modules. */
		ThirdParty,
		/** Variable: Actions relating to Variables in the Variables Manager. */
		Variable,
		/** Custom: Actions that are custom-made. */
		Custom
	};

}
