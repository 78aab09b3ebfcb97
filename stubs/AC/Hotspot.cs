// Plain stand-in for the Adventure Creator toolkit: Hotspot, its interaction buttons (named HotspotButton: AC.Button would clash with UnityEngine.UI.Button in src files importing both), Highlight and DetectHotspots.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	// An interaction of a Hotspot: runs its scene ActionList or its asset.
	public class HotspotButton
	{
		public bool isDisabled;
		public PlayerAction playerAction = PlayerAction.DoNothing;
		public bool faceAfter;
		public int invID;
		public int iconID;
		public ActionList interaction;
		public ActionListAsset assetFile;

		public void Run()
		{
			if (interaction != null)
			{
				interaction.Interact();
			}
			else if (assetFile != null)
			{
				AdvGame.RunActionListAsset(assetFile);
			}
		}
	}

	public class Hotspot : MonoBehaviour
	{
		public string hotspotName = "";
		public int lineID = -1;
		public List<HotspotButton> useButtons = new List<HotspotButton>();
		public List<HotspotButton> invButtons = new List<HotspotButton>();
		public HotspotButton unhandledInvButton;
		public Highlight highlight;
		public Sprite customControllerIcon;
		public Transform customControllerIconPos;
		public bool prioritized;
		public bool ignoreInventoryItemsWithController;
		public DoubleClickingHotspot doubleClickingHotspot;
		bool isSelected;

		public bool IsOn()
		{
			return gameObject.activeInHierarchy && gameObject.layer != 2;
		}

		public void TurnOn() { gameObject.layer = 0; }
		public void TurnOff() { gameObject.layer = 2; }
		public void Select() { isSelected = true; }
		public void Deselect() { isSelected = false; }

		public string GetName(int languageNumber)
		{
			string label = string.IsNullOrEmpty(hotspotName) ? gameObject.name : hotspotName;
			return KickStarter.runtimeLanguages.GetTranslation(label, lineID, languageNumber);
		}

		public string GetFullLabel(int languageNumber)
		{
			return GetName(languageNumber);
		}

		public HotspotButton GetFirstUseButton()
		{
			return useButtons.Find(button => !button.isDisabled);
		}

		// An iconID of -1 runs the first enabled use interaction.
		public void RunUseInteraction(int iconID = -1)
		{
			HotspotButton button = iconID < 0 ? GetFirstUseButton() : useButtons.Find(b => !b.isDisabled && b.iconID == iconID);
			if (button != null)
			{
				button.Run();
			}
		}

		public bool HasInventoryInteraction(InvItem invItem)
		{
			return invItem != null && invButtons.Exists(button => !button.isDisabled && button.invID == invItem.id);
		}

		public void RunInventoryInteraction(InvItem invItem)
		{
			RunInventoryInteraction(invItem != null ? invItem.id : -1);
		}

		public void RunInventoryInteraction(int invID)
		{
			HotspotButton button = invButtons.Find(b => !b.isDisabled && b.invID == invID);
			if (button == null && unhandledInvButton != null && !unhandledInvButton.isDisabled)
			{
				button = unhandledInvButton;
			}
			if (button != null)
			{
				button.Run();
			}
		}
	}

	public class Highlight : MonoBehaviour
	{
		public bool ForceTextPosition;
		public RectTransform TextPositionRectTransform;
		public Transform TextPositionTransform;
	}

	// The hotspots in the player's vicinity: those registered by the start, a test or trigger code.
	public class DetectHotspots : MonoBehaviour
	{
		public List<Hotspot> detected = new List<Hotspot>();

		public Hotspot[] GetAllDetectedHotspots()
		{
			return detected.FindAll(hotspot => hotspot != null && hotspot.IsOn()).ToArray();
		}
	}
}
