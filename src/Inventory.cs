using AC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
	public GridLayoutGroup m_Grid;
	public float m_Offset;
	public int m_ActualMaxSlots;
	private float m_ActualWidth;
	private float m_Timer;
	public RectTransform m_InvRoot;

	const int FileCategory = 3;

	/// <summary>
	/// Items in bin 3 are left out of every slot count.
	/// </summary>
	static int InventoryItemCount => KickStarter.runtimeInventory.localItems.Count(x => x.binID != FileCategory);

	void RefreshInventory()
	{
		// Ensure the InventoryBox::maxSlots is maintained, and spacing is always correct..
		MenuInventoryBox invBox = PlayerMenus.GetElementWithName("Inventory", "InventoryBox") as MenuInventoryBox;
		Menu invMenu = PlayerMenus.GetMenuWithName("Inventory");
		if (invMenu && invMenu.RuntimeCanvas)
		{
			GridLayoutGroup grid = invMenu
								.RuntimeCanvas
								.GetComponentInChildren<GridLayoutGroup>();
			MenuButton btn_shiftLeft = invMenu.GetElementWithName("ShiftLeft") as MenuButton;
			MenuButton btn_shiftRight = invMenu.GetElementWithName("ShiftRight") as MenuButton;

			if (invBox && grid && btn_shiftLeft && btn_shiftRight
			&& Application.isPlaying)
			{
				// Condition 1: Inventory has more items than we have slots in the inventory ui
				if (InventoryItemCount > invBox.maxSlots)
				{
					// Spacing 4 while the shift buttons are shown, 3 otherwise.
					invBox.slotSpacing = 4;
					grid.spacing = new Vector2(invBox.slotSpacing, grid.spacing.y);

					//
					// Shifters - Show
					//
					btn_shiftLeft.IsVisible = btn_shiftRight.IsVisible = true;

					int offset = invBox.GetOffset();

					// Shift Left
					Image leftbtnimg = btn_shiftLeft.uiButton ? btn_shiftLeft.uiButton.gameObject.GetComponent<Image>() : null;
					if (leftbtnimg)
					{ //checks to see if can shift
						// Offset 0 means the first item is already showing, so the left shifter is
						// dimmed and disabled.
						if (offset == 0)
						{
							leftbtnimg.color = new Color(1, 1, 1, 0.2f);
							btn_shiftLeft.uiButton.interactable = btn_shiftLeft.isClickable = btn_shiftLeft.uiButton.enabled = false;
						}
						else
						{
							leftbtnimg.color = new Color(1, 1, 1, 0.8f);
							btn_shiftLeft.uiButton.interactable = btn_shiftLeft.isClickable = btn_shiftLeft.uiButton.enabled = true;
						}

						// With keyboard or controller during a cutscene, both shifters are drawn
						// dimmed but keep their enabled state.
						if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && KickStarter.stateHandler.gameState == GameState.Cutscene)
							leftbtnimg.color = new Color(1, 1, 1, 0.2f);
					}
					
					// Shift Right
					Image rightbtnimg = btn_shiftRight.uiButton ? btn_shiftRight.uiButton.gameObject.GetComponent<Image>() : null;
					if (rightbtnimg)
					{
						//checks to see if we can still go to the right
						if ((InventoryItemCount - offset) > invBox.maxSlots)
						{
							rightbtnimg.color = new Color(1, 1, 1, 0.8f);
							btn_shiftRight.uiButton.interactable = btn_shiftRight.isClickable = btn_shiftRight.uiButton.enabled = true;
						}
						else
						{
							rightbtnimg.color = new Color(1, 1, 1, 0.2f);
							btn_shiftRight.uiButton.interactable = btn_shiftRight.isClickable = btn_shiftRight.uiButton.enabled = false;
						}

						if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController && KickStarter.stateHandler.gameState == GameState.Cutscene)
							rightbtnimg.color = new Color(1, 1, 1, 0.2f);
					}

					//
					// Inventory Box Resize
					//
					float widthtobe = invBox.maxSlots * (m_Grid.cellSize.x + m_Grid.spacing.x) - m_Grid.spacing.x;
					// Centres the row in m_ActualWidth, so OnAspectChanged must have set that
					// value first.
					grid.padding.left = ((int)((m_ActualWidth - widthtobe) / 2)) - 2;

				}
				else
				{ //default back all tempered with variables
					invBox.slotSpacing = 3;
					grid.spacing = new Vector2(invBox.slotSpacing, grid.spacing.y);

					// Every item fits, so the scroll resets to keep the row from starting partway
					// in.
					invBox.ResetOffset();
					grid.padding.left = -14;

					btn_shiftLeft.IsVisible = btn_shiftRight.IsVisible = false;
				}

				// Resizes after the spacing changes so the box uses the new values.
				invBox.RecalculateSize(MenuSource.UnityUiPrefab);

				//
				// Slot Raytargets
				//
				List<Image> images = grid.GetComponentsInChildren<InventoryButton>()
										.Select(x => x.GetComponent<Image>())
										.ToList();

				// Only slots holding an item take raycasts, so empty slots give no hover or click.
				int instances = InventoryItemCount - invBox.GetOffset();
				for (int i = 0; i < images.Count; ++i)
				{ //double checks the hover sound as well and is unclickable when there's nothing there.
					images[i].raycastTarget = i < invBox.GetNumSlots() && i < instances;
				}
			}
		}
	}

	// Grabs resolution and determines how many slots should be there
	public void OnAspectChanged()
	{
		Menu invMenu = PlayerMenus.GetMenuWithName("Inventory");
		MenuInventoryBox invBox = PlayerMenus.GetElementWithName("Inventory", "InventoryBox") as MenuInventoryBox;
		if (Application.isPlaying && invBox && m_Grid)
		{
			// Grab the ratio, and the resolution offset if mobile
			float ratio = CustomCamera2D.GetAspectRatio(true);
			// Mobile builds shift the bar by a 29 px margin.
			int offset = Utility.IsMobileBuild() ? 29 : 0;
			
			// Adjust the margin if we are using small icons
			m_Offset = m_Grid.cellSize.x + offset;
			m_InvRoot.offsetMax = new Vector2(m_InvRoot.sizeDelta.x + offset, m_InvRoot.offsetMax.y);
			m_InvRoot.offsetMin = new Vector2(offset, m_InvRoot.offsetMin.y);
			m_InvRoot.ForceUpdateRectTransforms();
			
			// Adjust the alignments of who can see us, so they can accomodate
			m_InvRoot.GetComponent<AutoAlignAspect>().RefreshOrgOffset();

			float width = ratio * CustomCamera2D.NativeResY;

			// Controls how many slots we are capable of holding
			// Sometimes, the 16:9 aspect ratio doesn't grab the correct resolution
			width = Utility.FastFloatApproximate(ratio, 16f/9f, 0.01f) ? CustomCamera2D.NativeResX : width;

			//
			// Final results
			//
			m_ActualWidth = width - m_Offset;
			// Fits n cells with n-1 gaps: (width+gap)/(cell+gap), truncated. For example, 700 px
			// with 40 px cells and 4 px gaps gives 704/44 = 16.
			m_ActualMaxSlots = (int)(
				(m_ActualWidth + m_Grid.spacing.x) / (m_Grid.cellSize.x + m_Grid.spacing.x));
			
			//
			// For UpdateVisibleSlots
			//
			if (InventoryItemCount > m_ActualMaxSlots)
			{
				//this takes into account the shift buttons
				m_ActualWidth -= 34;
				invBox.maxSlots = (int)(
					(m_ActualWidth + m_Grid.spacing.x) / (m_Grid.cellSize.x + m_Grid.spacing.x));
			}
			else invBox.maxSlots = m_ActualMaxSlots;

			// Clamp our final value..
			if (invBox.maxSlots < 1)
				invBox.maxSlots = 1;
			else if (invBox.maxSlots > 11)
				invBox.maxSlots = 11;


			//
			// AC Shifter buttons, stolen from the bottom part and move back to end..
			//
			MenuButton btn_shiftLeft = invMenu.GetElementWithName("ShiftLeft") as MenuButton;
			MenuButton btn_shiftRight = invMenu.GetElementWithName("ShiftRight") as MenuButton;
			// Runs before the null check below, so a menu without ShiftLeft throws here.
			btn_shiftLeft.IsVisible = false; //hide them at start of inventory, or else it stays visible until it's clicked
			
			// Since we re-interpret our "maxSlots" value, can't put this anywhere else..
			if (btn_shiftLeft && btn_shiftRight)
			{
				// Each shift moves a whole page of maxSlots, so these must be reset whenever
				// maxSlots changes.
				btn_shiftLeft.shiftAmount = invBox.maxSlots;
				btn_shiftRight.shiftAmount = invBox.maxSlots;
			}
		}

		// Populate our inventory with the new resolution
		RefreshInventory();
	}
	
	public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
	{
		// Detect a shifter
		if (_menu.title == "Inventory" && _element is MenuButton btn && btn.buttonClickType == AC_ButtonClickType.OffsetElementSlot)
		{
			// Detected a shifter for Inventory, so clear the images
			RefreshInventory();
		}

		// Clearing Detections..
		if (_element is MenuInventoryBox
		&& !Notebook.IsNotebookOpen())
		{
			//
			// Adjust the slot we pressed, since the slots shifted, poor boy's fix..
			//

			int instances = InventoryItemCount;

			// Kill the hotspot interaction that's aiming to go somewhere we no longer need..
			if (_slot < instances - (_element as MenuInventoryBox).GetOffset())
				KickStarter.playerInteraction.StopMovingToHotspot();
		}
	}
	
	//
	// Delegates
	//

	void OnInventoryChange(InvItem invItem, int value) { OnAspectChanged(); }

	//added a timer so it's not as sensitive
	void OnMenuHover(Menu _menu, MenuElement _element, int _slot)
	{
		// Detect a shifter for Inventory menu, and ensure we are using controller/keyboard (cursor)
		if (_menu.title == "Inventory" && _element is MenuButton btn
		&& btn.buttonClickType == AC_ButtonClickType.OffsetElementSlot
		&& KickStarter.playerInput.IsInvItemActive()
		&& btn.isClickable)
		{
			// Resets the timer so Update fires the next repeat at once.
			m_Timer = 0.0f;
			btn.ProcessClick(_menu, _slot, MouseState.Normal);
		}
	}

	public void OnInventorySelect(InvItem invItem) { m_Timer = 0.0f; }

	void OnEnterGameState(GameState _NewState)
	{
		if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
			RefreshInventory();
	}
	
	private void OnEnable()
	{
		EventManager.OnInventoryAdd += OnInventoryChange; // What we are adding
		EventManager.OnInventoryRemove += OnInventoryChange; // What we are removing
		EventManager.OnMenuElementClick += OnMenuElementClick;
		EventManager.OnMouseOverMenu += OnMenuHover;
		EventManager.OnInventorySelect += OnInventorySelect;

		CustomCamera2D.OnAspectChanged += OnAspectChanged;

		EventManager.OnEnterGameState += OnEnterGameState;

		// Runs the layout on enable, since no aspect or inventory event may come before the first
		// show.
		OnAspectChanged();
	}

	public void Update()
	{
		// Holding the cursor over a visible, clickable shifter while an item is held scrolls once
		// at once, then every 0.6 s; leaving the buttons resets the timer.
		if (KickStarter.playerInput.IsInvItemActive() && KickStarter.stateHandler.gameState == GameState.Normal)
		{
			if (PlayerMenus.GetMenuWithName("Inventory") is Menu menu
				&& menu.RuntimeCanvas)
			{
				// Get the original inventory from PlayerMenus
				MenuButton btn_shiftLeft = menu.GetElementWithName("ShiftLeft") as MenuButton;
				MenuButton btn_shiftRight = menu.GetElementWithName("ShiftRight") as MenuButton;
				
				// Static
				Vector2 MousePos = menu.ConvertScreenPosToUIPos(KickStarter.playerInput.GetInvertedMouse());
				
				// Local
				bool HandleButton(MenuButton _Btn) 
				{
					if (_Btn.isClickable && _Btn.IsVisible && 
						RectTransformUtility.RectangleContainsScreenPoint(
							_Btn.GetRectTransform(0), MousePos, menu.RuntimeCanvas.worldCamera))
					{
						m_Timer -= Time.deltaTime;
						if (m_Timer < 0.0f)
						{
							// Scroll time
							m_Timer = 0.6f;
							_Btn.ProcessClick(menu, 0, MouseState.Normal);
						}
						return true;
					}
					return false;
				}
				
				// The right button is checked only when the cursor is not on the left one.
				if (!HandleButton(btn_shiftLeft) && !HandleButton(btn_shiftRight))
					m_Timer = 0.0f;
			}
			else m_Timer = 0.0f;
		}
		else m_Timer = 0.0f;
	}

	private void OnDisable()
	{
		EventManager.OnInventoryAdd -= OnInventoryChange;
		EventManager.OnInventoryRemove -= OnInventoryChange;
		EventManager.OnMenuElementClick -= OnMenuElementClick;
		EventManager.OnMouseOverMenu -= OnMenuHover;
		EventManager.OnInventorySelect -= OnInventorySelect;

		CustomCamera2D.OnAspectChanged -= OnAspectChanged;

		EventManager.OnEnterGameState -= OnEnterGameState;
	}	
}
