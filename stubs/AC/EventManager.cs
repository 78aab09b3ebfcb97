// Plain stand-in for the Adventure Creator toolkit: EventManager.
using UnityEngine;

namespace AC
{
	// The events src subscribes to; the stand-in raises them through the Call_ methods.
	public class EventManager
	{
		public delegate void Delegate_NoParameters();
		public delegate void Delegate_Generic();
		public delegate void Delegate_OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed);
		public delegate void Delegate_OnMenuTurn(Menu menu, bool isInstant);
		public delegate void Delegate_OnMenuElementShift(MenuElement _element, AC_ShiftInventory shiftType);
		public delegate void Delegate_OnMouseOverMenu(Menu _menu, MenuElement _element, int _slot);
		public delegate void Delegate_Int(int value);
		public delegate void Delegate_SaveFile(SaveFile saveFile);
		public delegate void Delegate_Fail(int saveID, string message);
		public delegate void Delegate_OnVariable(GVar variable, Variables variables);
		public delegate void Delegate_GVar(GVar variable);
		public delegate void Delegate_Inventory(InvItem invItem);
		public delegate void Delegate_InventoryCount(InvItem invItem, int count);
		public delegate void Delegate_GameState(GameState gameState);
		public delegate void Delegate_BeginActionList(ActionList actionList, ActionListAsset actionListAsset, int startingIndex, bool isSkipping);
		public delegate void Delegate_CharacterEndPath(Char character, Paths path);
		public delegate void Delegate_RunTrigger(AC_Trigger trigger, GameObject collidingObject);
		public delegate void Delegate_StartSpeech(Speech speech, Char speakingCharacter, string speechText, int lineID);
		public delegate void Delegate_StopSpeech(Char speakingCharacter);

		public static event Delegate_OnMenuElementClick OnMenuElementClick;
		public static event Delegate_OnMenuTurn OnMenuTurnOn, OnMenuTurnOff;
		public static event Delegate_OnMenuElementShift OnMenuElementShift;
		public static event Delegate_OnMouseOverMenu OnMouseOverMenu;
		public static event Delegate_Int OnNavigationOrderChanged, OnChangeLanguage;
		public static event Delegate_NoParameters OnBeforeChangeScene, OnDeleteSave;
		public static event Delegate_Generic OnFinishLoading;
		public static event Delegate_SaveFile OnBeforeLoading, OnFinishSaving;
		public static event Delegate_Fail OnFailLoading, OnFailSaving;
		public static event Delegate_OnVariable OnUploadVariable, OnDownloadVariable;
		public static event Delegate_GVar OnVariableChange;
		public static event Delegate_Inventory OnInventorySelect, OnInventoryDeselect;
		public static event Delegate_InventoryCount OnInventoryAdd, OnInventoryRemove;
		public static event Delegate_GameState OnEnterGameState;
		public static event Delegate_BeginActionList OnBeginActionList;
		public static event Delegate_CharacterEndPath OnCharacterEndPath;
		public static event Delegate_RunTrigger OnRunTrigger;
		public static event Delegate_StartSpeech OnStartSpeech;
		public static event Delegate_StopSpeech OnStopSpeech;

		/// <summary>
		/// These Call_ methods are static and only invoke the event. In the toolkit they are
		/// instance methods, reached through KickStarter.eventManager.
		/// </summary>
		public static void Call_OnMenuElementClick(Menu menu, MenuElement element, int slot, int buttonPressed) { OnMenuElementClick?.Invoke(menu, element, slot, buttonPressed); }
		public static void Call_OnMenuTurnOn(Menu menu, bool isInstant) { OnMenuTurnOn?.Invoke(menu, isInstant); }
		public static void Call_OnMenuTurnOff(Menu menu, bool isInstant) { OnMenuTurnOff?.Invoke(menu, isInstant); }
		public static void Call_OnMenuElementShift(MenuElement element, AC_ShiftInventory shiftType) { OnMenuElementShift?.Invoke(element, shiftType); }
		public static void Call_OnMouseOverMenu(Menu menu, MenuElement element, int slot) { OnMouseOverMenu?.Invoke(menu, element, slot); }
		public static void Call_OnNavigationOrderChanged(int order) { OnNavigationOrderChanged?.Invoke(order); }
		public static void Call_OnChangeLanguage(int language) { OnChangeLanguage?.Invoke(language); }
		public static void Call_OnBeforeChangeScene() { OnBeforeChangeScene?.Invoke(); }
		public static void Call_OnFinishLoading() { OnFinishLoading?.Invoke(); }
		public static void Call_OnDeleteSave() { OnDeleteSave?.Invoke(); }
		public static void Call_OnBeforeLoading(SaveFile saveFile) { OnBeforeLoading?.Invoke(saveFile); }
		public static void Call_OnFinishSaving(SaveFile saveFile) { OnFinishSaving?.Invoke(saveFile); }
		public static void Call_OnFailLoading(int saveID, string message) { OnFailLoading?.Invoke(saveID, message); }
		public static void Call_OnFailSaving(int saveID, string message) { OnFailSaving?.Invoke(saveID, message); }
		public static void Call_OnUploadVariable(GVar variable, Variables variables) { OnUploadVariable?.Invoke(variable, variables); }
		public static void Call_OnDownloadVariable(GVar variable, Variables variables) { OnDownloadVariable?.Invoke(variable, variables); }
		public static void Call_OnVariableChange(GVar variable) { OnVariableChange?.Invoke(variable); }
		public static void Call_OnInventorySelect(InvItem item) { OnInventorySelect?.Invoke(item); }
		public static void Call_OnInventoryDeselect(InvItem item) { OnInventoryDeselect?.Invoke(item); }
		public static void Call_OnInventoryAdd(InvItem item, int count) { OnInventoryAdd?.Invoke(item, count); }
		public static void Call_OnInventoryRemove(InvItem item, int count) { OnInventoryRemove?.Invoke(item, count); }
		public static void Call_OnEnterGameState(GameState gameState) { OnEnterGameState?.Invoke(gameState); }
		public static void Call_OnBeginActionList(ActionList actionList, ActionListAsset asset, int startingIndex, bool isSkipping) { OnBeginActionList?.Invoke(actionList, asset, startingIndex, isSkipping); }
		public static void Call_OnCharacterEndPath(Char character, Paths path) { OnCharacterEndPath?.Invoke(character, path); }
		public static void Call_OnRunTrigger(AC_Trigger trigger, GameObject collidingObject) { OnRunTrigger?.Invoke(trigger, collidingObject); }
		public static void Call_OnStartSpeech(Speech speech, Char speaker, string text, int lineID) { OnStartSpeech?.Invoke(speech, speaker, text, lineID); }
		public static void Call_OnStopSpeech(Char speaker) { OnStopSpeech?.Invoke(speaker); }
	}
}
