using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using AC;

/// <summary>
/// Bike variation picker. Index 0 is always unlocked, and index i &gt; 0 needs bikeAchievements[i -
/// 1], so bikeAchievements needs bikes.Count - 1 entries.
/// </summary>
public class BikeSelection : MonoBehaviour
{
	public RectTransform marker;
	public Variables compVariables;
	public List<RectTransform> bikes;

	public ActionListAsset selectAsset;

	public eAchievement[] bikeAchievements;

	private int selectedBike
	{
		// Clamped on read, so a stored value out of range still gives a valid index.
		get => Mathf.Clamp(compVariables.GetVariable("BikeVariation").IntegerValue, 0, bikes.Count - 1);
		set => compVariables.GetVariable("BikeVariation").IntegerValue = value;
	}

	private readonly Color unlockedColor = new Color(1F, 1F, 1F, 1F);
	private readonly Color lockedColor = new Color(1F, 1F, 1F, 0.75F);
	private List<Button> bikeButtons;
	private List<Image> bikeImages;
	private List<BikeAssets> bikeAssets;
	public Sound selectionSound;

	private bool isRunningAnimation;
	private bool isOpening;

	private float startTime;
	public float PlayTime = 5f;
	private readonly int offset = 4;

	private void Awake()
	{
		// Stacks every bike on bikes[0] so that opening can fan them out from one spot.
		foreach (var bike in bikes)
		{
			// Start with everything on top of each other so that it can move back out
			bike.transform.position = bikes[0].transform.position;
		}

		bikeImages = bikes.Select(x => x.GetComponent<Image>()).ToList();
		bikeButtons = bikes.Select(x => x.GetComponent<Button>()).ToList();
		bikeAssets = bikes.Select(x => x.GetComponent<BikeAssets>()).ToList();
	}

	private void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int _buttonPressed)
	{
		// AC menu and element titles are matched by string, so renaming them in AC breaks this.
		if (_menu.title == "BikeChange")
		{
			switch (_element.title)
			{
				// Take action based on the title of the menu element we just clicked.
				case "Variation 0":
					SelectBike(0);
					break;

				case "Variation 1":
					SelectBike(1);
					break;

				case "Variation 2":
					SelectBike(2);
					break;

				case "Variation 3":
					SelectBike(3);
					break;

				case "Variation 4":
					SelectBike(4);
					break;

				case "Variation 5":
					SelectBike(5);
					break;

				case "ChangeBike":
					OpenSelection(_element);
					break;

				case "CollapseArrow":
					CloseSelection(_element);
					break;

				default:
					break;
			}
		}
	}

	private void OpenSelection(MenuElement openButton)
	{
		// The sort runs before the animation, because the fan-out positions come from list order.
		openButton.Hide();
		SortBikes();
		StartAnim();
	}

	private void CloseSelection(MenuElement closeButton)
	{
		SetBikesInteractable(false);
		closeButton.Hide();
		StartAnim();
	}

	private void SetBikesInteractable(bool _interactable)
	{
		Menu bikeChange = PlayerMenus.GetMenuWithName("BikeChange");

		if (bikeChange != null)
		{
			foreach (MenuButton button in bikeChange.elements)
			{
				// If the button is the ChangeBike button or Collapse
				if (button.title != "ChangeBike" && button.title != "CollapseArrow")
				{
					if (_interactable)
					{
						button.isClickable = true;
					}
					else
					{
						button.isClickable = false;
					}
				}
			}
		}
	}

	private void SelectBike(int newBike)
	{
		this.selectedBike = newBike;
		// Moved last among its siblings so the selected bike draws on top of the stack, and the
		// marker goes with it.
		this.bikes[this.selectedBike].SetAsLastSibling();
		this.marker.SetParent(this.bikes[this.selectedBike].transform);
		marker.transform.localPosition = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Reorders the bikes into the correct index for movement.
	/// </summary>
	private void SortBikes()
	{
		// count is read once. Each bike is swapped into the index its name gives, so the list
		// length stays the same.
		var count = this.bikes.Count;

		for (int i = 0; i < count; i++)
		{
			// Do a switch to make sure that the bikes are read in order of index. For some reason, sometimes after instantiation, first and third index switch positions
			switch (this.bikes[i].name)
			{
				case "BikeVariation 0":
					continue;
				case "BikeVariation 1":
					if (i == 1)
						continue;
					(bikes[1], bikes[i]) = (bikes[i], bikes[1]);
					break;
				case "BikeVariation 2":
					if (i == 2)
						continue;
					(bikes[2], bikes[i]) = (bikes[i], bikes[2]);
					break;
				case "BikeVariation 3":
					if (i == 3)
						continue;
					(bikes[3], bikes[i]) = (bikes[i], bikes[3]);
					break;
				case "BikeVariation 4":
					if (i == 4)
						continue;
					(bikes[4], bikes[i]) = (bikes[i], bikes[4]);
					break;
				case "BikeVariation 5":
					if (i == 5)
						continue;
					(bikes[5], bikes[i]) = (bikes[i], bikes[5]);
					break;
				default:
					// Error reporting in case of catastrophic error
					Debug.Log("Obs! Name of object is incorrect: " + bikes[i].name);
					break;
			}
		}

		// The cached components and the marker follow the new order.
		bikeImages = bikes.Select(x => x.GetComponent<Image>()).ToList();
		bikeButtons = bikes.Select(x => x.GetComponent<Button>()).ToList();
		bikeAssets = bikes.Select(x => x.GetComponent<BikeAssets>()).ToList();
		SelectBike(selectedBike);
	}

	private void OnEnable()
	{
		// Subscribe to the OnMenuElementClick event, run a function when it's triggered
		EventManager.OnMenuElementClick += OnMenuElementClick;
		EventManager.OnFinishLoading += SetSelectedButton;

		Menu bikeChange = PlayerMenus.GetMenuWithName("BikeChange");
		// Only sets up when the AC menu already exists.
		if (bikeChange)
		{
			
			SetSelectedButton();
			SetACButtonVisibility(bikeChange, false);
		}
	}
	
	private void SetSelectedButton()
    {
		bikes[selectedBike].SetAsLastSibling();
		marker.SetParent(bikes[selectedBike].transform);
		marker.transform.localPosition = new Vector3(0, 0, 0);

		SetBikesInteractable(false);
		isOpening = false;

		PlayerMenus.GetElementWithName("BikeChange", "CollapseArrow").Hide();
		PlayerMenus.GetElementWithName("BikeChange", "ChangeBike").Show();

		foreach (var bike in bikes)
		{
			// Start with everything on top of each other so that it can move back out
			bike.transform.position = bikes[0].transform.position;
		}
	}

	private void OnDisable()
	{
		// Unsubscribe to the OnMenuElementClick event
		EventManager.OnMenuElementClick -= OnMenuElementClick;
		EventManager.OnFinishLoading -= SetSelectedButton;
	}

	[ContextMenu("StartAnim")]
	private void StartAnim()
	{
		selectionSound.Play();
		UpdateBikeGraphics();

		this.startTime = Time.unscaledTime;
		this.isRunningAnimation = true;
		// Each call switches between opening and closing, so open and close must always alternate.
		this.isOpening = !this.isOpening;

		SetACButtonVisibility(PlayerMenus.GetMenuWithName("BikeChange"), this.isOpening);
		// Reselects for gamepad navigation after buttons are shown or hidden.
		KickStarter.playerMenus.FindFirstSelectedElement();
	}

	private void UpdateBikeGraphics()
	{
		for (int i = 0; i < this.bikes.Count; i++)
		{
			var asset = this.bikeAssets[i];
			var sprite = IsBikeUnlocked(i) ? asset.Unlocked : asset.Locked;

			var button = this.bikeButtons[i];
			button.image.sprite = sprite;
			button.spriteState = new SpriteState { pressedSprite = sprite, highlightedSprite = asset.Selected, selectedSprite = asset.Selected, disabledSprite = sprite };
		}
	}

	private void Update()
	{	
		// When the game pauses while the picker is fully open, it starts closing on its own.
		bool isMenuActive = KickStarter.stateHandler.gameState == GameState.Paused;
		
		if (isMenuActive && isOpening && !isRunningAnimation)
        {
			this.CloseSelection(PlayerMenus.GetElementWithName("BikeChange", "CollapseArrow"));
		}	

		var elapsed = Time.unscaledTime - startTime;

		// Starts at 1 because bike 0 stays at the origin.
		for (int i = 1; i < this.bikes.Count; i++)
		{
			var bike = this.bikes[i];
			var image = this.bikeImages[i];

			// The unscaled time keeps the animation running while the game is paused.
			var lerp = this.isRunningAnimation
				? Mathf.Clamp01(elapsed / this.PlayTime)
				: 1;

			if (!this.isOpening)
			{
				lerp = 1 - lerp;
			}

			var easedLerp = Extensions.EaseInOutQuad(lerp);

			var startPos = Vector3.zero;
			// Bikes are spaced one bike width plus offset apart. Worked example: a width of 40
			// puts bike 2 at x = 88.
			var endPos = startPos + new Vector3(i * (this.bikes[0].sizeDelta.x + this.offset), 0);

			var movementPos = Vector3.Lerp(startPos, endPos, easedLerp);

			bike.anchoredPosition = movementPos;

			var unlockedColor = this.IsBikeUnlocked(i) ? this.unlockedColor : this.lockedColor;
			var fadedColor = new Color(0f, 0f, 0f, 0f);
			// Other bikes fade in over the first 20% of lerp. The selected bike is always fully
			// shown.
			var flattenTo1 = i == this.selectedBike ? 1 : Mathf.Lerp(0, 1, Mathf.InverseLerp(0f, 0.2f, lerp));
			image.color = Color.Lerp(fadedColor, unlockedColor, flattenTo1);
		}

		if (!this.isRunningAnimation)
		{
			return;
		}

		if (elapsed >= this.PlayTime)
		{
			var bikeChange = PlayerMenus.GetMenuWithName("BikeChange");
			if (this.isOpening)
			{
				// Open => make available to select.
				this.SetBikesInteractable(true);
				bikeChange.GetElementWithName("CollapseArrow").Show();
			}
			else
			{
				// close => show button
				bikeChange.GetElementWithName("ChangeBike").Show();
			}

			this.isRunningAnimation = false;
		}
	}

	/// <summary>
	/// Sets the visibility of the custom 
	/// NOTE: This is disgusting, but I can't be arsed to change this.
	/// </summary>
	private void SetACButtonVisibility(Menu bikeChange, bool visible)
	{
		for (int i = 0; i < this.bikes.Count; i++)
		{
			// names of the ac buttons
			var element = bikeChange.GetElementWithName($"Variation {i}");
			var isBikeUnlocked = IsBikeUnlocked(i);
			// visible will store the isOpen value
			if (visible & isBikeUnlocked)
			{
				element.Show();
			}
			else
			{
				element.Hide();
			}
		}

		bikeChange.ResetVisibleElements();
	}

	/// <summary>
	/// Bike 0 is always unlocked.
	/// </summary>
	private bool IsBikeUnlocked(int i)
	{
		return i == 0 || PersistentDataHandler.IsAchievementAchieved((int)this.bikeAchievements[i - 1]);
	}
}
