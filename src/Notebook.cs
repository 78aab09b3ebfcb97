/*
 * Keeps the player's notebook of notes and phone numbers in static lists shared across instances,
 * and drives the "Notebook" menu, which shows them one sub-page of buttons at a time. Single adds,
 * replaces and removes are checked first and stored as a pending action. That action is applied
 * only when EditCompleted runs, either at once or after the edit ActionList has been started with
 * its parameters written into the menu's Variables component. Show opens the menu for a dialog
 * character or the player and subscribes to menu clicks; Hide reverses this and can run the
 * character's end ActionLists. Clicking a row hands the note or number to an ActionList as
 * parameter 0 and hides the menu, and Update reopens it once the game state is Normal again.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using AC;

public class Notebook : MonoBehaviour, ITranslatable
{
	/// <summary>
	/// Zero-based sub-page of the shown list; row i of the menu shows entry i + m_SubPage * button
	/// count. Being static, it survives between Show calls.
	/// </summary>
	private static int m_SubPage = 0;

	public enum eNotebookPage
	{
		ePageContacts,
		ePageNotes,
	};
	/// <summary>
	/// Null until the first Show or edit picks a page, and OnSaveLoaded treats null as nothing
	/// shown yet; RefreshNoteLabels and NumNotes treat null like the notes page.
	/// </summary>
	public static eNotebookPage? CurrentPage;

	public static List<eNote> m_lNotes			= new List<eNote>();
	public static List<ePhoneNumber> m_lPhoneNumbers	= new List<ePhoneNumber>();
	/// <summary>
	/// Removed or replaced entries are recorded here and MakeNoteAvailable refuses to add them
	/// again; only RemoveAllNotes and RemoveAllPhoneNumbers clear these lists.
	/// </summary>
	public static List<eNote> m_lRemovedNotes	= new List<eNote>();
	public static List<ePhoneNumber> m_lRemovedPhoneNumbers	= new List<ePhoneNumber>();

	/// <summary>
	/// One entry per character ConstantID, holding flags indexed by a note's integer value; a true
	/// flag draws that note in greyedOutColor while that character is the one the notebook is
	/// showing.
	/// </summary>
	public static List<SerializableTuple<int, bool[]>> m_lGreyedOut = new List<SerializableTuple<int, bool[]>>();
	private static int[] m_lTranslationIDs = new int[30];

	private Menu m_NotebookUI;
	/// <summary>
	/// Row buttons found by Initialize; their count is the number of rows per sub-page.
	/// </summary>
	private List<MenuButton> m_lMenuButtons = new List<MenuButton>();

	private MenuButton m_CloseButton;
	private MenuButton m_BoundaryCloseButton;
	private MenuButton m_LeftButton;
	private MenuButton m_RightButton;

	[HideInInspector] public Portraits m_Portraits;
	private Menu m_PortraitUI;

	/// <summary>
	/// Runs with the clicked phone number's integer value as parameter 0.
	/// </summary>
	public ActionListAsset m_ContactsActionList;

	/// <summary>
	/// Started by CallEditNoteActionList after the edit parameters are written to
	/// notebookVariables.
	/// </summary>
	public ActionListAsset EditNoteActionList;

	/// <summary>
	/// Row button targeted by the current edit, chosen by GetButton before the edit ActionList
	/// starts.
	/// </summary>
	[HideInInspector] public MenuButton ChangedNote;



	/// <summary>
	/// Variables component on the notebook canvas holding the edit parameters and the IsEditing
	/// flag.
	/// </summary>
	private Variables notebookVariables;
        
    /// <summary>
    /// Page and character in use when the current edit began; ShowLast reopens them, GetNoteStates
    /// falls back to lastChar when no dialog character is set, and Hide and OnSaveLoaded clear
    /// them.
    /// </summary>
    private eNotebookPage? lastPage;
    private Char lastChar;

    /// <summary>
    /// A non-null value means the notebook is open; Show falls back to the player, so it is set on
    /// every Show and cleared by Hide and OnDisable.
    /// </summary>
    private static Char m_DialogChar = null;
	public Char GetDialogChar()
	{
		return m_DialogChar;
	}

	/// <summary>
	/// Set only through DialogCharacterID's setter; when it is not -1, OnSaveLoaded reopens the
	/// notes page for the character with this ConstantID.
	/// </summary>
	private static int characterIDToLoad = -1;
	/// <summary>
	/// True only for a character other than the player, whereas IsNotebookOpen is also true when
	/// the player is the dialog character.
	/// </summary>
	public static bool IsInDialog { get { return m_DialogChar != null && !m_DialogChar.IsPlayer; } }

	/// <summary>
	/// The getter reports the current dialog character's ConstantID, or -1 when there is no
	/// character or no ConstantID component; the setter leaves the dialog character alone and only
	/// records the ID for OnSaveLoaded.
	/// </summary>
	public static int DialogCharacterID
	{
		get
		{
			var constantID = m_DialogChar?.GetComponent<ConstantID>()?.constantID;
			return constantID == null ? -1 : (int)constantID;
		}
		set { characterIDToLoad = value; }
	}

	/// <summary>
	/// Stored in the menu's "IsEditing" variable rather than a field, so ActionLists reading that
	/// variable see the same value; Initialize runs first so notebookVariables has been found.
	/// </summary>
	public bool IsEditingNote
	{
		get
		{
			Initialize();
			return notebookVariables.GetVariable("IsEditing").BooleanValue;
		}
		set
		{
			Initialize();
			notebookVariables.GetVariable("IsEditing").BooleanValue = value;
		}
	}

	public static bool WaitingToOpenNotebook { get { return m_State == eNotebookState.eStateShowAfterCutscene; } }

    /// <summary>
    /// Set to eStateShowAfterCutscene to request a reopen, and returned to eStateIdle by Update,
    /// Hide and OnDisable.
    /// </summary>
    private static eNotebookState m_State = eNotebookState.eStateIdle;

	/// <summary>
	/// Keeps OnMenuElementClick from being subscribed twice when Show runs while the notebook is
	/// already open.
	/// </summary>
	private bool isListeningToClicks = false;

	/// <summary>
	/// Set by Hide; Update or OnDisable then adds inventory item 0 back and clears the flag, and
	/// Show clears it when opening for a character, cancelling a re-add not yet done.
	/// </summary>
	private bool bAddNotebook = false;
	/// <summary>
	/// normalColor is used for ordinary and hidden rows, greyedOutColor for greyed notes on the
	/// notes page.
	/// </summary>
	private Color32 normalColor = new Color32(56, 104, 160, 255);
	private readonly Color greyedOutColor = new Color(0.2f, 0.2f, 0.2f, 0.4f);

	/// <summary>
	/// Read by OnSaveLoaded and SetLoadedPortraits; an empty left name makes OnSaveLoaded skip
	/// restoring portraits.
	/// </summary>
	public static string LoadedLeftPortraitName;
	public static string LoadedRightPortraitName;

	/// <summary>
	/// Looks the component up on the GameObject named "GameEngine" on each call, returning null
	/// when that object or its Notebook component is absent.
	/// </summary>
	public static Notebook GetInstance()
	{
		GameObject gameEngine = GameObject.Find("GameEngine");
		if (gameEngine)
			return gameEngine.GetComponent<Notebook>();

		return null;
	}

	public enum eNotebookState
	{
		eStateIdle,

		// Delay.
		eStateShowAfterCutscene,

		// Row actions.
		eStateAdding,
		eStateRemoving,
		eStateRowShift,
		eStateReplacing,
		eStateNone,
	};

	/// <summary>
	/// Only records the request; Update turns the menu on once the game state is Normal.
	/// </summary>
	public void ShowAfterCutscene()
	{
		m_State = eNotebookState.eStateShowAfterCutscene;
	}

	/// <summary>
	/// The menu is hidden at once but m_DialogChar stays set, so the notebook still counts as open
	/// and keeps its click subscription while the triggered ActionList plays.
	/// </summary>
	public void HideUntilCutsceneFinished()
	{
		m_NotebookUI.TurnOff(true, 0.0f);
		ShowAfterCutscene();
	}

	/// <summary>
	/// Options for one edit: Instant applies it at once without showing anything, and ShowAndWait
	/// presents the edit even when the menu is closed. KeepOpen and ChangingMoreNotes are copied
	/// into menu variables, and ConversationCharacter, if set, becomes lastChar instead of the
	/// dialog character.
	/// </summary>
	public class NotePresentation
	{
		public bool ShowAndWait;
		public bool Instant;
		public bool KeepOpen;
		public bool ChangingMoreNotes;
		public Char ConversationCharacter;
	};

	public void MakeNoteAvailableInstant(eNote _Note)
	{
		MakeNoteAvailable(_Note, new NotePresentation { Instant = true });
	}
	/// <summary>
	/// Duplicates and previously removed notes are rejected with a log message. The row index
	/// passed is the current count, the first empty row, so with 7 notes the new note is shown on
	/// row 7 and the pending action appends it at that position.
	/// </summary>
	public void MakeNoteAvailable(eNote _Note, NotePresentation presentation = null)
	{
		// Already in list?
		if (m_lNotes.Contains(_Note))
		{
			Debug.Log(string.Format("ERROR: Note {0} to be added already found in notebook?", _Note));
			return;
		}

		if (m_lRemovedNotes.Contains(_Note))
		{
			Debug.Log(string.Format("WARNING: Trying to add note {0} that has been previously been removed.", _Note));
			return;
		}

		OnEditComplete = () => m_lNotes.Add(_Note);
		CallEditNoteActionList("Add", Utility.GetEnumDesc(_Note), m_lNotes.Count, false, presentation);
	}

	public void MakeNoteAvailableInstant(ePhoneNumber _Number)
	{
		MakeNoteAvailable(_Number, new NotePresentation { Instant = true });
	}
	public void MakeNoteAvailable(ePhoneNumber _Number, NotePresentation presentation = null)
	{
		// Labels are refreshed before the checks here, which the note overload does not do; the
		// rest mirrors it using the contacts lists.
		RefreshNoteLabels();

		if (m_lPhoneNumbers.Contains(_Number))
		{
			Debug.Log(string.Format("ERROR: Phone number {0} to be added already found in notebook?", _Number));
			return;
		}

		if (m_lRemovedPhoneNumbers.Contains(_Number))
		{
			Debug.Log(string.Format("WARNING: Trying to add phone number {0} that has been previously been removed.", _Number));
			return;
		}

		OnEditComplete = () => m_lPhoneNumbers.Add(_Number);
		CallEditNoteActionList("Add", Utility.GetEnumDesc(_Number), m_lPhoneNumbers.Count, true, presentation);
	}

	/*
	 * Using the Conversation Name Instance ID instead of the NPC Instance ID itself, so that the notebook
	 * can access the data without retrieving the instance via ConstantID, since it may not be in-scene.
	 */
	public void SetGreyedOut(eNote _Note, int _ConstantID, bool _bGreyedState)
	{
		// -1 means the current dialog character; if there is none either, only an error is logged.
		if (_ConstantID == -1)
			_ConstantID = DialogCharacterID;

		if (_ConstantID != -1)
		{
			bool bAlreadyExists = false;

			foreach (var tupGreyedOut in m_lGreyedOut)
			{
				if (_ConstantID == tupGreyedOut.Item1)
				{
					tupGreyedOut.Item2[(int)_Note] = _bGreyedState;
					bAlreadyExists = true;
					break;
				}
			}

			// An entry is created only when setting a flag true; clearing a flag for a character
			// with no entry changes nothing.
			if (!bAlreadyExists && _bGreyedState)
			{
				m_lGreyedOut.Add(new SerializableTuple<int, bool[]>(_ConstantID, new bool[24]));
				m_lGreyedOut[m_lGreyedOut.Count - 1].Item2[(int)_Note] = _bGreyedState;
			}

			RefreshNoteLabels();
		}
		else
			Debug.LogError("ERROR: No valid constant ID in Notebook::SetGreyedOut()! Unable to set greyed out state for note.");
	}


	public bool IsNoteAvailable(eNote _Note)
	{
		if (m_lNotes.Contains(_Note))
			return true;

		return false;
	}

	public bool IsNoteAvailable(ePhoneNumber _Number)
	{
		if (m_lPhoneNumbers.Contains(_Number))
			return true;

		return false;
	}

	/// <summary>
	/// Stays true while the menu is hidden for a cutscene after a row click, because m_DialogChar
	/// is still set.
	/// </summary>
	public static bool IsNotebookOpen()
	{
		return (m_DialogChar != null);
	}

	/// <summary>
	/// Runs the inventory interaction of the first Hotspot under the dialog character;
	/// CanInquireInv checks that the character, item and Hotspot exist.
	/// </summary>
	public void InvInquiry(InvItem item)
	{
		m_DialogChar.GetComponentInChildren<Hotspot>().RunInventoryInteraction(item.id);
	}

	public bool CanInquireInv(InvItem item)
	{
		return (m_DialogChar != null && item != null && m_DialogChar.GetComponentInChildren<Hotspot>() != null);
	}

	/// <summary>
	/// The replacement takes the old note's position, and the old note goes to m_lRemovedNotes so
	/// it cannot be added again.
	/// </summary>
	public void ReplaceNote(eNote _Old, eNote _New, NotePresentation presentation = null)
	{
		// Already in list?
		if (m_lNotes.Contains(_New))
		{
			Debug.Log(string.Format("ERROR: Replacement note {0} already found in notebook?", _New));
			return;
		}

		{
			// Captured by the closure, which writes the new note to this position when
			// EditCompleted runs.
			int iOld = m_lNotes.IndexOf(_Old);
			if (iOld == -1)
			{
				Debug.Log(string.Format("ERROR: Tried to replace non-existing note {0}?", _Old));
				return;
			}

			OnEditComplete = () =>
			{
				m_lNotes[iOld] = _New;
				m_lRemovedNotes.Add(_Old);
			};
		}
		// The row index is the same value as iOld, since the list has not changed within this
		// call.
		CallEditNoteActionList("Replace", Utility.GetEnumDesc(_New), m_lNotes.IndexOf(_Old), false, presentation);
	}

	public void RemoveNoteInstant(eNote _Note)
	{
		RemoveNote(_Note, new NotePresentation { Instant = true });
	}
	/// <summary>
	/// Empty text is passed, so CallEditNoteActionList leaves NewTextID unchanged for removals.
	/// </summary>
	public void RemoveNote(eNote _Note, NotePresentation presentation = null)
	{
		if (!m_lNotes.Contains(_Note))
		{
			Debug.Log(string.Format("ERROR: Tried to remove non-existing note {0}?", _Note));
			return;
		}

		OnEditComplete = () =>
		{
			m_lNotes.Remove(_Note);
			m_lRemovedNotes.Add(_Note);
		};
		CallEditNoteActionList("Remove", "", m_lNotes.IndexOf(_Note), false, presentation);
	}

	public void RemoveNoteInstant(ePhoneNumber _Number)
	{
		RemoveNote(_Number, new NotePresentation { Instant = true });
	}
	public void RemoveNote(ePhoneNumber _Number, NotePresentation presentation = null)
	{
		if (!m_lPhoneNumbers.Contains(_Number))
		{
			Debug.Log(string.Format("ERROR: Tried to remove non-existing phone number {0}?", _Number));
			return;
		}

		OnEditComplete = () =>
		{
			m_lPhoneNumbers.Remove(_Number);
			m_lRemovedPhoneNumbers.Add(_Number);
		};
		CallEditNoteActionList("Remove", "", m_lPhoneNumbers.IndexOf(_Number), true, presentation);
	}

	/// <summary>
	/// Clears the active and removed lists directly, without the edit ActionList or a pending
	/// action, so cleared notes can be added again afterwards.
	/// </summary>
	public void RemoveAllNotes()
	{
		m_lNotes.Clear();
		m_lRemovedNotes.Clear();
		RefreshNoteLabels();
	}

	public void RemoveAllPhoneNumbers()
	{
		m_lPhoneNumbers.Clear();
		m_lRemovedPhoneNumbers.Clear();
		RefreshNoteLabels();
	}

	/// <summary>
	/// Pending list change set by the add, replace and remove methods; applied and cleared by
	/// EditCompleted.
	/// </summary>
	private System.Action _onEditComplete;
	private System.Action OnEditComplete
	{
		get
		{
			return _onEditComplete;
		}
		set 
		{
			// Overwriting an unapplied pending change drops it, which the warning reports; setting
			// null never warns.
			if (_onEditComplete != null && value != null)
			{
                ACDebug.LogWarning(
                    "Notebook EditComplete was never called in last note edit. Ensure that all note changing usages call EditComplete when done!");
            }
			_onEditComplete = value;
        }
    }

	/// <summary>
	/// Applies the pending change if there is one, clears it, then redraws the rows from the
	/// changed list; with nothing pending it only redraws.
	/// </summary>
	public void EditCompleted() 
	{
		OnEditComplete?.Invoke();
		OnEditComplete = null;
		RefreshNoteLabels();
	}

	/** Sets notebook-level vars and calls the ActionList that persistently stores the changes to the notes.*/
	private void CallEditNoteActionList(string action, string newText, int rowIndex, bool isContactNumber = false, NotePresentation presentation = null)
	{
		if (presentation == null)
			presentation = new NotePresentation();


		// Instant present should only happen on a character that is not in dialog with the player.
		// Therefore, no need to wait for initialization, since the player wouldn't be able to interact with that character during the present.
		// In the event that it does happen, it would be LONG before the notebook would get initialized, causing all sorts of problems.
		// To account for this possible race condition, we only initialize the notebook when we know we should be ready to edit a note.
		if (!presentation.Instant)
			Initialize();

		// The change is applied immediately for Instant edits, and also when the menu is closed
		// and ShowAndWait is not set; otherwise the edit is presented and waits for EditCompleted.
		// The IsOn check is reached only after Initialize, because Instant short-circuits first.
		if (presentation.Instant || (!presentation.ShowAndWait && !m_NotebookUI.IsOn()))
		{
			EditCompleted();
			return;
		}

		// Saved before CurrentPage is switched, so ShowLast can return to the page and character
		// that were open.
		lastPage = CurrentPage;
		lastChar = presentation.ConversationCharacter != null ? presentation.ConversationCharacter : m_DialogChar;
		// Must come before GetButton, whose label refresh reads CurrentPage to choose the list.
		CurrentPage = isContactNumber ? eNotebookPage.ePageContacts : eNotebookPage.ePageNotes;

		ChangedNote = GetButton(rowIndex);
		// A hidden button is a row past the end of the list, as for an add; clearing its label
		// leaves an empty row for the edit to fill.
		if (!ChangedNote.IsVisible) 
			ChangedNote.label = "";

		notebookVariables.GetVariable("EditAction").TextValue = action;
		notebookVariables.GetVariable("NewText").TextValue = newText;
		// Looked up by the text itself; -1 when the speech manager has no line with that text.
		if(!string.IsNullOrEmpty(newText))
			notebookVariables.GetVariable("NewTextID").IntegerValue = KickStarter.speechManager.GetLine(newText)?.lineID ?? -1;
		notebookVariables.GetVariable("IsContactNumber").BooleanValue = isContactNumber;
		notebookVariables.GetVariable("KeepOpenAfter").BooleanValue = presentation.KeepOpen;
		notebookVariables.GetVariable("ChangingMoreNotes").BooleanValue = presentation.ChangingMoreNotes;
		// Show reads this flag to keep the current sub-page instead of resetting it to 0 when the
		// menu is reopened during the edit.
		IsEditingNote = true;


		EditNoteActionList.Interact();
	}

	/// <summary>
	/// Chooses the sub-page containing rowIndex, redraws it and returns that row's button; with 6
	/// buttons, row 14 gives sub-page 14 / 6 = 2, starting index 12 and button 2.
	/// </summary>
	private MenuButton GetButton(int rowIndex)
	{
		m_SubPage = rowIndex / m_lMenuButtons.Count;
		RefreshNoteLabels();

		int startingIndex = m_lMenuButtons.Count * m_SubPage;
		return m_lMenuButtons[rowIndex - startingIndex];
	}

	private void Initialize()
	{
		// The lookups run only while m_NotebookUI is unset, so repeated calls, such as every
		// IsEditingNote access, do nothing after the first success.
		if (!m_NotebookUI)
		{
			m_NotebookUI = PlayerMenus.GetMenuWithName("Notebook");
			notebookVariables = m_NotebookUI.RuntimeCanvas.GetComponentInChildren<Variables>();

			if (m_NotebookUI)
			{
				MenuButton button = null;
				// Collects btnNote1, btnNote2 and so on in order until a name is missing or is not
				// a MenuButton, so row buttons must be numbered from 1 without gaps.
				while ((button = m_NotebookUI.GetElementWithName("btnNote" + (m_lMenuButtons.Count + 1)) as MenuButton))
					m_lMenuButtons.Add(button);

				m_PortraitUI = PlayerMenus.GetMenuWithName("Portraits");
				if (m_PortraitUI)
				{
					m_Portraits = m_PortraitUI.RuntimeCanvas.GetComponent<Portraits>();
					m_Portraits.SetLeftPortrait(KickStarter.player.portraitIcon);
				}

				m_CloseButton = m_NotebookUI.GetElementWithName("btnNoteClose") as MenuButton;
				m_BoundaryCloseButton = m_NotebookUI.GetElementWithName("btnBoundaryClose") as MenuButton;
				m_LeftButton = m_NotebookUI.GetElementWithName("btnNoteLeft") as MenuButton;
				m_RightButton = m_NotebookUI.GetElementWithName("btnNoteRight") as MenuButton;
			}
		}
	}
        
        
	/// <summary>
	/// The Big variants here and below are used when Utility.IsDevicePhoneSize is true and the
	/// Regular ones otherwise.
	/// </summary>
	public Font fontRegular;
	public Font fontBig;
	public int noteOffsetYRegular;
	public int noteOffsetYBig;
	public Vector2 noteCellSizeRegular;
	public Vector2 noteCellSizeBig;
	public Sprite noteBGRegular;
	public Sprite noteBGBig;

	public Sprite arrowSpriteRegular;
	public Sprite arrowSpriteBig;

	public Sprite xSpriteRegular;
	public Sprite xSpriteBig;

	public AudioClip scrollClip;

	public Vector2 arrowbtnLeft = new Vector2(5,13);
	public Vector2 arrowbtnLeftBig = new Vector2(7,19);
    
	public Vector2 arrowbtnRight = new Vector2(1,13);
	public Vector2 arrowbtnRightBig = new Vector2(-2,19);
    
	public Vector2 arrowImgLeft = new Vector2(-1,-1);
	public Vector2 arrowImgLeftBig = new Vector2(0,0);
    
	public Vector2 arrowImgRight = new Vector2(0,-1);
	public Vector2 arrowImgRightBig = new Vector2(0,0);

	/// <summary>
	/// Clears expressions before reading each character's portrait, turns the portrait menu on and
	/// stops the Portraits component's coroutines before enabling sides; the right side is enabled
	/// only for a non-player dialog character.
	/// </summary>
	private void DisplayPortraits()
	{
		if(m_PortraitUI && m_Portraits)
		{
			if(m_DialogChar != null)
			{
				m_DialogChar.ClearExpression();
				m_Portraits.SetRightPortrait(m_DialogChar.GetPortrait());
			}
			KickStarter.player.ClearExpression();
			m_Portraits.SetLeftPortrait(KickStarter.player.GetPortrait());
			m_PortraitUI.TurnOn(true, 0.0f);
			m_Portraits.StopAllCoroutines();
			m_Portraits.m_bLeftPortraitEnabled = true;
			if (!m_DialogChar.IsPlayer)
				m_Portraits.m_bRightPortraitEnabled = true;
		}
	}

	/// <summary>
	/// Writes labels and colours for every row of the current sub-page, hides rows past the list
	/// end, then updates arrow visibility and layout; with 6 buttons, sub-page 1 shows entries 6 to
	/// 11.
	/// </summary>
	private void RefreshNoteLabels()
	{	    
		bool bPhoneNumber = (CurrentPage == eNotebookPage.ePageContacts);
		int startingIndex = m_lMenuButtons.Count * m_SubPage;
		var greyedOutStates  = GetNoteStates(bPhoneNumber);

		for (int i = 0; i < m_lMenuButtons.Count; ++i)
		{
			var btn = m_lMenuButtons[i];
			var iNoteIndex = i + startingIndex;

			LabelButton labelBtn = btn.uiButton as LabelButton;
			// A fresh ColorBlock keeps the button's highlighted, pressed and selected colours but
			// sets normal to normalColor, or to greyedOutColor for a greyed note.
			ColorBlock fauxButtonColors;
            fauxButtonColors = new ColorBlock();
            fauxButtonColors.highlightedColor = labelBtn.colors.highlightedColor;
            fauxButtonColors.pressedColor = labelBtn.colors.pressedColor;
            fauxButtonColors.selectedColor = labelBtn.colors.selectedColor;
            fauxButtonColors.normalColor = normalColor;
            
			if (iNoteIndex < NumNotes)
			{
				btn.IsVisible = true;
				
				if (bPhoneNumber)
				{
					btn.label = Utility.GetEnumDesc(m_lPhoneNumbers[iNoteIndex]);
				}
				else
				{
					btn.label = Utility.GetEnumDesc(m_lNotes[iNoteIndex]);

					// Greying applies only on the notes page, using the flag at the note's integer
					// value in the character's array.
					if (greyedOutStates != null && greyedOutStates[(int)m_lNotes[iNoteIndex]])
						fauxButtonColors.normalColor = greyedOutColor;
				}

                // lineID links the button to the speech line whose text equals the label, or is -1
                // when none matches.
                SpeechLine line = KickStarter.speechManager.GetLine(btn.label);
				btn.lineID = line != null ? line.lineID : -1;

				// The row the event system is selecting takes the selected colour as text colour;
				// other rows use the normal, possibly greyed, colour.
				if (KickStarter.playerMenus.IsEventSystemSelectingObject((labelBtn.gameObject)))
					btn.TextColor = fauxButtonColors.selectedColor;
				else
					btn.TextColor = fauxButtonColors.normalColor;
			}
			else
			{
				btn.IsVisible = false;
				btn.TextColor = normalColor;
			}

			// Disabled matches normal, so a non-interactable row looks like an ordinary one.
			fauxButtonColors.disabledColor = fauxButtonColors.normalColor;
			labelBtn.colors = fauxButtonColors;
		}

		if (m_LeftButton && m_RightButton)
		{
			// The right arrow shows while entries remain past this sub-page: with 6 buttons and 13
			// notes, sub-page 1 ends at 12 and 12 < 13 shows it, while on sub-page 2, 18 >= 13
			// hides it.
			m_LeftButton.IsVisible = (m_SubPage > 0);
			m_RightButton.IsVisible = ((m_SubPage + 1) * m_lMenuButtons.Count < NumNotes);
		}

		RefreshUISize();
	}

	/// <summary>
	/// Returns the flags for the dialog character, or for lastChar when none is set, matched by
	/// ConstantID; returns null on the contacts page, for characters without TelvoraChar or with
	/// NoGreyedOutNotes, and when no entry matches.
	/// </summary>
	private bool[] GetNoteStates(bool bPhoneNumber)
	{
        bool[] tupGreyedOut = null;
        TelvoraChar dialogChar = null;
        
        if (m_DialogChar != null) {
            dialogChar = m_DialogChar.GetComponent<TelvoraChar>();
        } else if (lastChar != null) {
            dialogChar = lastChar.GetComponent<TelvoraChar>();
        }
                
        // Greyed out notes are only available for characters 
        // that don't have greyed out notes disabled.
        if (dialogChar != null && !bPhoneNumber && !dialogChar.NoGreyedOutNotes)
        {
			foreach (var tupGreyed in m_lGreyedOut)
			{
                
                if (dialogChar.GetComponent<ConstantID>().constantID == tupGreyed.Item1)
					{
						tupGreyedOut = tupGreyed.Item2;
						break;
					}
				}
        }
		
        return tupGreyedOut;
    }

	/// <summary>
	/// Reopens the page and character saved when the last edit began, or after a warning opens the
	/// notes page for the player.
	/// </summary>
	public void ShowLast()
	{
		if (lastPage == null)
		{
			Debug.LogWarning("Unable to open last, no notebook page is defined! Defaulting to player and notes page.");
			Show(eNotebookPage.ePageNotes, KickStarter.player);
			return;
		}

		Show(lastPage.Value, lastChar);
	}

	// Has to be done every time since change the canvas window needs to recalculate.
	private void RefreshUISize()
	{
		// Applies phone-size or regular assets: background sized to its sprite, grid cell size and
		// Y offset, label fonts, arrow sprites and positions, and the close button's sprite and
		// transition. Nothing changes before the menu has a runtime canvas.
		var canvas = m_NotebookUI ? m_NotebookUI.RuntimeCanvas : null;
		
		if (canvas)
		{
			var gridLayoutGroup = canvas.GetComponentInChildren<GridLayoutGroup>();
			if (gridLayoutGroup)
			{
				var background = gridLayoutGroup.transform.parent.GetComponent<Image>();
				if (background)
				{
					background.sprite = Utility.IsDevicePhoneSize ? noteBGBig : noteBGRegular;
					// Sizing to the sprite's rect makes a sprite swap resize the background to
					// match.
					background.rectTransform.sizeDelta = new Vector2(background.sprite.rect.width, background.sprite.rect.height);
					background.rectTransform.ForceUpdateRectTransforms();
				}

				gridLayoutGroup.cellSize = Utility.IsDevicePhoneSize ? noteCellSizeBig : noteCellSizeRegular;
				var parentTransform = gridLayoutGroup.GetComponent<RectTransform>();
				parentTransform.anchoredPosition = new Vector2(parentTransform.anchoredPosition.x, Utility.IsDevicePhoneSize ? noteOffsetYBig : noteOffsetYRegular);
                parentTransform.ForceUpdateRectTransforms();
			
				var labels = gridLayoutGroup.GetComponentsInChildren<VOText>();
				foreach (var label in labels)
				{
			    	label.font = Utility.IsDevicePhoneSize ? fontBig : fontRegular;
				}
			}
			
			if (m_LeftButton && m_LeftButton.uiButton)
			{
				Button button = m_LeftButton.uiButton;
				RectTransform btnRect = button.GetComponent<RectTransform>();
				// The Image at index 1 under the button is taken as the arrow image.
				var arrowImage = button.GetComponentsInChildren<Image>()[1];
				RectTransform img = arrowImage.GetComponent<RectTransform>();
				
				if (Utility.IsDevicePhoneSize)
				{
					arrowImage.sprite = arrowSpriteBig;
					btnRect.anchoredPosition = new Vector2(arrowbtnLeftBig.x, arrowbtnLeftBig.y);
					img.anchoredPosition = new Vector2(arrowImgLeftBig.x, arrowImgLeftBig.y);
				}
				else
				{
					arrowImage.sprite = arrowSpriteRegular;
					btnRect.anchoredPosition = new Vector2(arrowbtnLeft.x, arrowbtnLeft.y);
					img.anchoredPosition = new Vector2(arrowImgLeft.x, arrowImgLeft.y);
				}
				
				// The image is sized to its sprite's texture, then the button height is matched to
				// it while its width is kept.
				img.sizeDelta = new Vector2(arrowImage.sprite.texture.width, arrowImage.sprite.texture.height);
				btnRect.sizeDelta = new Vector2(btnRect.sizeDelta.x, img.sizeDelta.y);
			}

			if (m_RightButton && m_RightButton.uiButton)
			{
				Button button = m_RightButton.uiButton;
				RectTransform btnRect = button.GetComponent<RectTransform>();
				var arrowImage = button.GetComponentsInChildren<Image>()[1];
				RectTransform img = arrowImage.GetComponent<RectTransform>();
				
				if (Utility.IsDevicePhoneSize)
				{
					arrowImage.sprite = arrowSpriteBig;
					btnRect.anchoredPosition = new Vector2(arrowbtnRightBig.x, arrowbtnRightBig.y);
					img.anchoredPosition = new Vector2(arrowImgRightBig.x, arrowImgRightBig.y);
				}
				else
				{
					arrowImage.sprite = arrowSpriteRegular;
					btnRect.anchoredPosition = new Vector2(arrowbtnRight.x, arrowbtnRight.y);
					img.anchoredPosition = new Vector2(arrowImgRight.x, arrowImgRight.y);
				}
				
				img.sizeDelta = new Vector2(arrowImage.sprite.texture.width, arrowImage.sprite.texture.height);
				btnRect.sizeDelta = new Vector2(btnRect.sizeDelta.x, img.sizeDelta.y);
			}

			if (m_CloseButton && m_CloseButton.uiButton)
			{
				Button button = m_CloseButton.uiButton;
				Image image = button.GetComponent<Image>();
				RectTransform imgRect = image.GetComponent<RectTransform>();

				if (Utility.IsDevicePhoneSize)
				{
					image.sprite = xSpriteBig;
					// Phone size turns the transition off while regular size uses sprite swapping;
					// the offsets are fixed for each size.
					button.transition = Selectable.Transition.None;
					imgRect.anchoredPosition = new Vector2(-14, -14);
				}
				else
				{
					image.sprite = xSpriteRegular;
					button.transition = Selectable.Transition.SpriteSwap;
					imgRect.anchoredPosition = new Vector2(-11, -11);
				}
				
				imgRect.sizeDelta = new Vector2(image.sprite.texture.width, image.sprite.texture.height);
			}
		}
	}
	
	/// <summary>
	/// Counts the list of the current page; a null page counts notes.
	/// </summary>
	private int NumNotes
	{
		get
		{
			return CurrentPage == eNotebookPage.ePageContacts ? m_lPhoneNumbers.Count : m_lNotes.Count;
		}
	}

	public void Show(eNotebookPage _Page, Char _DialogChar)
	{
		if (_DialogChar != null)
		{
			// Opening for a character removes inventory item 0 and cancels any re-add Hide had
			// queued; Hide sets bAddNotebook so the item comes back later.
			KickStarter.runtimeInventory.Remove(0, 1, false, -1);
			bAddNotebook = false;
		}

        // Stops the player's walk to a hotspot before the menu takes over.
        if (KickStarter.player.IsMovingAlongPath() == true)
        {
            KickStarter.playerInteraction.StopMovingToHotspot();
        }

        if (!m_NotebookUI)
		{
			Initialize();
		}

		CurrentPage = _Page;
		if (!IsEditingNote && !m_NotebookUI.IsOn())
			m_SubPage = 0; // Always start at the first page unless returning from a note edit. Note edit toggles the notebook closed/open, easiest way to leave state on the first page.

		// Set before RefreshNoteLabels so the greyed-out flags come from this character.
		m_DialogChar = (_DialogChar != null) ? _DialogChar : KickStarter.player;
		RefreshNoteLabels();

		// The right portrait gets a copy of the character's portraitIcon; DisplayPortraits then
		// runs only for a non-player character.
		if ((m_DialogChar != null) && (m_DialogChar != KickStarter.player))
		{
			CursorIconBase portrait = new CursorIconBase();
			portrait.Copy(m_DialogChar.portraitIcon);
			m_Portraits.SetRightPortrait(portrait);
			if (!m_DialogChar.IsPlayer)
				DisplayPortraits();
		}

		m_NotebookUI.TurnOn(true, 0.0f);
		
		// The subscription is guarded, so calling Show while already open adds no second handler.
		SubscribeToInputEvents();
        ToggleInv.OnNotebookDialogStart();

        RefreshUISize();
	}

	/// <summary>
	/// Returns at once when nothing is open. With _bRunAL, the dialog character's end ActionLists
	/// run after the menu closes; clearing m_DialogChar marks the notebook closed, and bAddNotebook
	/// makes Update put item 0 back.
	/// </summary>
	public void Hide(bool _bRunAL = true)
	{
		if (!IsNotebookOpen()) 
			return;
		
		UnsubscribeFromInputEvents();

		m_NotebookUI.TurnOff(true, 0.0f);
		m_Portraits.HidePortraits(false);

		if (m_DialogChar && _bRunAL)
		{
			TelvoraChar conversation = m_DialogChar.GetComponent<TelvoraChar>();
			if (conversation)
			{
				if (conversation.m_NotebookEnd)
					conversation.m_NotebookEnd.Interact ();
				if (conversation.m_NotebookEndCutscene)
					conversation.m_NotebookEndCutscene.Interact ();
			}
		}

		m_DialogChar = null;
		lastChar = null;
		m_State = eNotebookState.eStateIdle;
		
		bAddNotebook = true;
	}

	public void Update()
	{
		// Nothing runs outside GameState.Normal, so a reopen requested during a cutscene waits
		// until it ends.
		if (KickStarter.stateHandler.gameState == GameState.Normal)
		{
            if (m_State == eNotebookState.eStateShowAfterCutscene)
            {
                // Opens notebook after cutscene.
                m_NotebookUI.TurnOn(true, 0.0f);
                m_State = eNotebookState.eStateIdle;

                // Reopening only turns the menu on; the click subscription is still in place from
                // the earlier Show because HideUntilCutsceneFinished does not unsubscribe.
                if (m_DialogChar && !m_DialogChar.IsPlayer)
                    DisplayPortraits();
            }

            // UICancel closes the notebook unless the controller has inventory selected; Hide
            // ignores it when nothing is open.
            if (KickStarter.playerInput.InputGetButtonDown("UICancel") && !KickStarter.runtimeInventory.HasControllerSelectedInventory) 
				Hide(true);

			if (bAddNotebook)
			{
				bAddNotebook = false;
				KickStarter.runtimeInventory.Add(0, 1, false, -1, true);
			}
		}
    }

	/// <summary>
	/// Handles clicks on the notebook menu only. Row buttons map to entry row + m_SubPage *
	/// buttons, so row 2 on sub-page 1 with 6 buttons is entry 8.
	/// </summary>
	private void OnMenuElementClick(Menu menu, MenuElement menuElement, int slot, int buttonPressed)
	{
		if (menu == m_NotebookUI)
		{
			MenuButton button = menuElement as MenuButton;
			if (button)
			{
				int index = m_lMenuButtons.IndexOf(button);
				if (index != -1)
				{
					index += (m_SubPage * m_lMenuButtons.Count);

					if (CurrentPage == eNotebookPage.ePageNotes)
					{
						TelvoraChar conversation;
						// With no dialog character, the player's TelvoraChar supplies the inquiry
						// ActionLists.
						if (m_DialogChar)
						{
							conversation = m_DialogChar.GetComponent<TelvoraChar>();
						}
						else
						{
							conversation = KickStarter.player.GetComponent<TelvoraChar>();
						}

						if (conversation.m_NotebookInquiry)
						{
							// Pass note through to ActionList.
							conversation.m_NotebookInquiry.Interact(0, (int)m_lNotes[index]);
						}
						// Parameter 0 is set only when it exists and is integer-based, then the
						// list runs.
						if (conversation.m_NotebookInquiryCutscene)
						{
							// Pass note through to ActionList.
							var actionParameter = conversation.m_NotebookInquiryCutscene.GetParameter(0);
							if (actionParameter != null)
							{
								if (actionParameter.IsIntegerBased())
									actionParameter.intValue = (int) m_lNotes[index];
							}
								
							conversation.m_NotebookInquiryCutscene.Interact();
						}

						// Always grey out the note after it's been clicked on, if notebook is dialog character.
						if (!conversation.NoGreyedOutNotes)
							SetGreyedOut(m_lNotes[index], DialogCharacterID, true);
					}
					else
					{
						// Handle number selection.
						if (m_ContactsActionList)
						{
							// Pass phone number through to ActionList.
							m_ContactsActionList.Interact(0, (int)m_lPhoneNumbers[index]);
						}
					}

					// Every row click hides the menu and queues a reopen for when the game state
					// is Normal again.
					HideUntilCutsceneFinished();
				}
				else if (button == m_LeftButton)
				{
					NavigateLeft();
				}
				else if (button == m_RightButton)
				{
					NavigateRight();
				}
				else if (button == m_CloseButton || button == m_BoundaryCloseButton)
				{
                    Hide();  
                }
            }
		}
	}

	/// <summary>
	/// Clears the menu's last selection and asks for a first element to be selected again, then
	/// plays scrollClip through the scene's default sound at relative volume 1 when one is set.
	/// </summary>
	private void EndNavigate() {
		m_NotebookUI.ResetLastSelected();
            KickStarter.playerMenus.FindFirstSelectedElement(null);

            if (KickStarter.sceneSettings.defaultSound != null)
            {
                KickStarter.sceneSettings.defaultSound.ChangeRelativeVolume(1f, 0f);
                KickStarter.sceneSettings.PlayDefaultSound(scrollClip, false);
            }
        }

	private void NavigateLeft()
	{
		// Does nothing on the first sub-page.
		if (m_SubPage <= 0) 
			return;
				
		m_SubPage--;
		RefreshNoteLabels();
		(m_RightButton.uiButton as CustomButton).OnPointerExit(null);
		EndNavigate();
	}
	
	private void NavigateRight()
	{
		// Does nothing when the next sub-page would start at or past the list end, the same test
		// that hides the right arrow.
		if ((m_SubPage + 1) * m_lMenuButtons.Count >= NumNotes) 
			return;
			
		m_SubPage++;
		RefreshNoteLabels();
		(m_LeftButton.uiButton as CustomButton).OnPointerExit(null);
		EndNavigate();
	}

	private void OnEnable()
	{
		EventManager.OnFinishLoading += OnSaveLoaded;
		RewiredInputListener.InputMethodChanged += OnInputChanged;
	}
	private void OnDisable()
	{
		RewiredInputListener.InputMethodChanged -= OnInputChanged;
		UnsubscribeFromInputEvents();
		EventManager.OnFinishLoading -= OnSaveLoaded;
		// Disabling resets the open state, and performs a queued re-add of item 0 itself because
		// Update will no longer run.
		m_DialogChar = null;
		m_State = eNotebookState.eStateIdle;

		if (bAddNotebook)
		{
			bAddNotebook = false;
			KickStarter.runtimeInventory.Add(0, 1, false, -1, true);
		}
	}

	private void OnInputChanged(InputMethod newMethod)
	{
		// RefreshNoteLabels calls RefreshUISize again at its end.
		RefreshUISize();
		RefreshNoteLabels();
	}

	private void SubscribeToInputEvents()
	{
		if (!isListeningToClicks)
		{
			EventManager.OnMenuElementClick += OnMenuElementClick;
			isListeningToClicks = true;
		}
	}

	private void UnsubscribeFromInputEvents()
	{
		if (isListeningToClicks)
		{
			EventManager.OnMenuElementClick -= OnMenuElementClick;
			isListeningToClicks = false;
		}
	}

	private void OnSaveLoaded()
	{
		// A null CurrentPage means nothing has been shown yet, so only setup runs and the
		// portraits are forced off. Otherwise the notebook reopens on the notes page for the
		// character recorded via DialogCharacterID, or on the saved page for the player.
		if (CurrentPage == null)
		{
			// First time loading the sceen.
			Initialize();
			// Guarantee the portraits are off.
			m_PortraitUI.TurnOff(false, 0.0f);
			return;
		}
		
		// The notebook has been previously initialized, reset last page state.
		lastPage = null;
		lastChar = null;
		
        if (characterIDToLoad != -1)
        {
        	// The character is found by its ConstantID through Serializer.
        	var loadedCharacter = Serializer.returnComponent<Char>(characterIDToLoad);
        	Show(eNotebookPage.ePageNotes, loadedCharacter);
        	// An empty left portrait name means no portrait data was loaded, and the portraits set
        	// by Show stay.
        	if (string.IsNullOrEmpty(LoadedLeftPortraitName))
        	{
		        ACDebug.Log("Old save without character portrait data for notebook. Skipping setting character portraits.");
        		return;
        	}
        	SetLoadedPortraits(loadedCharacter);
        }
        else
	        Show(CurrentPage.Value, null);

    }

	/// <summary>
	/// With a right portrait name, the left icon comes from the player and the right from the
	/// character; with only a left name, the character's icon is shown on the left and the right
	/// side is empty.
	/// </summary>
	private void SetLoadedPortraits(Char character)
	{
		if (!string.IsNullOrEmpty(LoadedRightPortraitName))
		{
			var leftPortrait = KickStarter.player.GetPortraitIcon(LoadedLeftPortraitName);
			var rightPortrait = character.GetPortraitIcon(LoadedRightPortraitName);
			m_Portraits.ShowPortraits(leftPortrait, rightPortrait);
		}
		else
		{
			var leftPortrait = character.GetPortraitIcon(LoadedLeftPortraitName);
			m_Portraits.ShowPortraits(leftPortrait, null);
		}
	}

	/// <summary>
	/// Indices below 24 are note values and 24 or above are phone numbers offset by 24; index 3
	/// gives note 3 and index 26 gives phone number 2, each as its enum description.
	/// </summary>
	public string GetTranslatableString(int index)
	{
		if (index >= 24)
		{
			return Utility.GetEnumDesc((ePhoneNumber) (index - 24));
		}

		return Utility.GetEnumDesc((eNote)index);
	}

	public int GetTranslationID(int index) { return m_lTranslationIDs[index]; }
}
