// Plain stand-in for the Adventure Creator toolkit: enums named by the callers.
namespace AC
{
	public enum InputMethod { MouseAndKeyboard, KeyboardOrController, TouchScreen }
	public enum MouseState { Normal, SingleClick, RightClick, DoubleClick, HeldDown, LetGo }
	/// <summary>
	/// Only two movement methods here; the toolkit's enum also has others, such as FirstPerson and
	/// Drag.
	/// </summary>
	public enum MovementMethod { PointAndClick, Direct }
	public enum MoveMethod { Linear, Smooth }
	public enum TransformType { Translate, Rotate }
	public enum SoundType { SFX, Music, Speech }
	public enum PlayerSwitching { Allow, DoNotAllow }
	public enum MenuSource { AdventureCreator, UnityUiPrefab, UnityUiInScene }
	public enum InteractionType { Use, Examine, Inventory }
	public enum PlayerAction { DoNothing, TurnToFace, WalkTo, WalkToMarker }
	public enum SpeechMenuLimit { All, BlockingOnly, BackgroundOnly }
	public enum SpeechMenuType { All, CharactersOnly, NarrationOnly }
	public enum SoundAction { Play, FadeIn, FadeOut, Stop }
}
