/*
 * Drives the "Drawing" menu, which shows one drawing at a time. Setup reads the "ViewedDrawing"
 * global variable as an inventory item id, hides every drawing group, and then shows the group
 * named after that item's label, or the first group when no item is set. It also registers that
 * group's hotspots and enables Left and Right where the item has a neighbour in inventory category
 * 4. A Left or Right click stores the neighbour's id through SelectDrawing and reruns Setup.
 */
using UnityEngine;
using AC;

public class Drawing : MonoBehaviour
{
    /// <summary>
    /// SetBackground(int) casts to this enum, so the order sets the mapping: 0 is RightHalf, 1 is
    /// LeftHalf and 2 is WholeDrawing.
    /// </summary>
    private enum DrawingImages { RightHalf, LeftHalf, WholeDrawing };
    public TranslatedImage imageComponent;
    public TranslationImages WholeDrawing;
    public TranslationImages LeftHalf;
    public TranslationImages RightHalf;
    private DrawingImages currentDrawingImage;
    public RectTransform[] lDrawingGroupRoots;
    /// <summary>
    /// Setup fills this with the RippedPage, Nathan, Lily and RedMan buttons in that order, and
    /// SetBackground indexes it; OnDisable clears it.
    /// </summary>
    private MenuButton[] menuButtons = new MenuButton[4];
    private AC.Sound pageAud;

    public void SetBackground(int drawingImage)
    {
        // For example, 2 selects WholeDrawing. A value outside 0–2 matches no branch, so the image
        // and buttons stay as they were and only the menu reset runs.
        SetBackground((DrawingImages)drawingImage);
    }

    private void SetBackground(DrawingImages drawingImage)
    {
        // Needs menuButtons filled by Setup. RightHalf shows buttons 0–2 and hides 3, LeftHalf
        // shows only 3, and WholeDrawing shows 1–3 and hides 0.
        if (drawingImage == DrawingImages.RightHalf)
        {
            imageComponent.SetImage(RightHalf);
            menuButtons[0].IsVisible = true;
            menuButtons[1].IsVisible = true;
            menuButtons[2].IsVisible = true;
            menuButtons[3].IsVisible = false;
        }
        else if (drawingImage == DrawingImages.LeftHalf)
        {
            imageComponent.SetImage(LeftHalf);
            menuButtons[0].IsVisible = false;
            menuButtons[1].IsVisible = false;
            menuButtons[2].IsVisible = false;
            menuButtons[3].IsVisible = true;
        }
        else if (drawingImage == DrawingImages.WholeDrawing)
        {
            imageComponent.SetImage(WholeDrawing);
            menuButtons[0].IsVisible = false;
            menuButtons[1].IsVisible = true;
            menuButtons[2].IsVisible = true;
            menuButtons[3].IsVisible = true;
        }
        Menu drawingMenu = PlayerMenus.GetMenuWithName("Drawing");
        if (drawingMenu)
        {
            drawingMenu.ResetVisibleElements();
        }
    }

    /// <summary>
    /// Names with no element in the "Drawing" menu, or whose element is not a MenuButton, are
    /// ignored because the cast yields null. Visibility and clickability always change together.
    /// </summary>
    private void SetElementEnabled(string _Name, bool _bEnabled)
    {
        MenuButton MenuButton = PlayerMenus.GetElementWithName("Drawing", _Name) as MenuButton;
        if(MenuButton != null)
        {
            MenuButton.IsVisible = _bEnabled;
            MenuButton.isClickable = _bEnabled;
        }
    }

    public void OnAspectChanged()
    {
        MenuElement leftButton = PlayerMenus.GetElementWithName("Drawing", "Left");
        MenuElement rightButton = PlayerMenus.GetElementWithName("Drawing", "Right");

        if (leftButton != null && rightButton != null)
        {
            RectTransform leftRT = leftButton.GetRectTransform(0);
            RectTransform rightRT = rightButton.GetRectTransform(0);

            // Both branches keep each button 29 units wide (83.8 − 54.8, 66.4 − 37.4). On screens
            // narrower than 16:9, the inset from each edge grows from about 37 to about 55 units.
            float aspect = CustomCamera2D.GetAspectRatio(true);

            if (!AspectHelper.IsAspect16by9() && aspect < AspectHelper.Aspect16by9)
            {
                leftRT.offsetMax = new Vector2(83.8f, leftRT.offsetMax.y);
                leftRT.offsetMin = new Vector2(54.8f, leftRT.offsetMin.y);
                rightRT.offsetMax = new Vector2(-54.2f, leftRT.offsetMax.y);
                rightRT.offsetMin = new Vector2(-83.2f, leftRT.offsetMin.y);
            }
            else
            {
                leftRT.offsetMax = new Vector2(66.4f, leftRT.offsetMax.y);
                leftRT.offsetMin = new Vector2(37.4f, leftRT.offsetMin.y);
                rightRT.offsetMax = new Vector2(-36.8f, leftRT.offsetMax.y);
                rightRT.offsetMin = new Vector2(-65.8f, leftRT.offsetMin.y);
            }
            leftRT.ForceUpdateRectTransforms();
            rightRT.ForceUpdateRectTransforms();
        }
    }

    void Setup()
    {
        InvItem drawing = null;

        GVar viewedDrawing = GlobalVariables.GetVariable("ViewedDrawing");

        if (viewedDrawing != null)
        {
            // Zero or a negative value means no drawing is selected, so drawing stays null.
            if (viewedDrawing.IntegerValue > 0)
                drawing = KickStarter.runtimeInventory.GetItem(viewedDrawing.IntegerValue);
        }

        // Clears old registrations so that a previously shown group's hotspots don't stay active.
        ControllerAiming.UnregisterAllHotspots();
        foreach (RectTransform drawingGroupRoot in lDrawingGroupRoots)
        {
            // GetComponentsInChildren(true) includes the root itself and inactive children, so
            // every name in each group's hierarchy is turned off in the menu.
            foreach (RectTransform drawingElement in drawingGroupRoot.GetComponentsInChildren<RectTransform>(true))
            {
                SetElementEnabled(drawingElement.gameObject.name, false);
            }

            TranslatedImage ImageToDisable = drawingGroupRoot.GetComponentInChildren<TranslatedImage>(true);
            if (ImageToDisable != null)
                ImageToDisable.gameObject.SetActive(false);
        }

        SetElementEnabled("Left", false);
        SetElementEnabled("Right", false);

        if (drawing != null)
        {
            //can we go next or previous?
            InvItem[] drawings = KickStarter.runtimeInventory.GetItemsInCategory(4);
            // The neighbour check runs only when there are two or more drawings and the item is
            // not "iDrawing". With three drawings and the current one at index 0, Right is enabled
            // and Left stays off; at index 2, only Left is enabled.
            if (drawings.Length > 1 && drawing.label != "iDrawing")
            {
                for (int i = 0; i < drawings.Length; i++)
                {
                    if (drawings[i].id == drawing.id)
                    {
                        if (i < (drawings.Length - 1))//can we go next?
                            SetElementEnabled("Right", true);
                        if (i > 0)
                            SetElementEnabled("Left", true);
                        break;
                    }
                }
            }

            foreach (RectTransform drawingGroupRoot in lDrawingGroupRoots)
            {
                // A group is matched when its GameObject name equals the item label; only the
                // first match is shown.
                if (drawingGroupRoot.gameObject.name == drawing.label)
                {
                    foreach (RectTransform drawingElement in drawingGroupRoot.GetComponentsInChildren<RectTransform>(true))
                    {
                        SetElementEnabled(drawingElement.gameObject.name, true);
                    }

                    Canvas drawingCanvas = drawingGroupRoot.root.GetComponent<Canvas>();
                    Hotspot[] hotspots = drawingGroupRoot.GetComponentsInChildren<Hotspot>(true);
                    foreach (Hotspot hotspot in hotspots)
                    {
                        ControllerAiming.RegisterMenuHotspot(hotspot, drawingCanvas);
                    }

                    TranslatedImage ImageToEnable = drawingGroupRoot.GetComponentInChildren<TranslatedImage>(true);
                    if (ImageToEnable != null)
                        ImageToEnable.gameObject.SetActive(true);
                    break;
                }
            }
        }
        else
        {
            // With no selected item the first group is shown, so lDrawingGroupRoots needs at least
            // one entry.
            foreach (RectTransform drawingElement in lDrawingGroupRoots[0].GetComponentsInChildren<RectTransform>(true))
            {
                SetElementEnabled(drawingElement.gameObject.name, true);
            }

            TranslatedImage ImageToEnable = lDrawingGroupRoots[0].GetComponentInChildren<TranslatedImage>(true);
            if (ImageToEnable != null)
                ImageToEnable.gameObject.SetActive(true);
        }

        menuButtons[0] = PlayerMenus.GetElementWithName("Drawing", "RippedPage") as MenuButton;
        menuButtons[1] = PlayerMenus.GetElementWithName("Drawing", "Nathan") as MenuButton;
        menuButtons[2] = PlayerMenus.GetElementWithName("Drawing", "Lily") as MenuButton;
        menuButtons[3] = PlayerMenus.GetElementWithName("Drawing", "RedMan") as MenuButton;

        if (menuButtons[0] != null)
        {
            // A solved puzzle takes priority and gives the whole drawing; otherwise "iDrawing"
            // gives the left half and anything else the right half.
            if (PuzzleFlags.IsSolved("Fixed Nathan's Drawing"))
            {
                currentDrawingImage = DrawingImages.WholeDrawing;
            }
            else if (drawing != null && drawing.label == "iDrawing")
            {
                currentDrawingImage = DrawingImages.LeftHalf;
            }
            else
            {
                currentDrawingImage = DrawingImages.RightHalf;
            }

            // The background is applied only when there is no item, or for "iNotebook" and
            // "iDrawing"; for other items currentDrawingImage is set but not shown.
            if (drawing == null || drawing.label == "iNotebook" || drawing.label == "iDrawing")
                SetBackground(currentDrawingImage);
        }

        OnAspectChanged();

        Menu drawingMenu = PlayerMenus.GetMenuWithName("Drawing");
        if (drawingMenu != null)
        {
            drawingMenu.ResetVisibleElements();
            KickStarter.playerMenus.FindFirstSelectedElement();
        }

        //Set this null after to remove the highlight
        KickStarter.runtimeInventory.SetNull();
        ControllerAiming.SnapUpdateMenuHighlights();
    }

    public void OnLoadedSave()
    {
        // Rerunning Setup after a load makes the menu match the ViewedDrawing value restored from
        // the save.
        Setup();
    }

    private void OnEnable()
    {
        EventManager.OnFinishLoading += new EventManager.Delegate_Generic(OnLoadedSave);
        EventManager.OnMenuElementClick += new EventManager.Delegate_OnMenuElementClick(OnMenuElementClick);
        CustomCamera2D.OnAspectChanged += new EventManager.Delegate_NoParameters(OnAspectChanged);
        Setup();
        pageAud = GetComponentInChildren<AC.Sound>();
    }

    public void OnMenuElementClick(Menu _menu, MenuElement _element, int _slot, int buttonPressed)
    {
        if (_menu.title == "Drawing")
        {
            // Without includeInactive, only an active image is found, and Setup activates one
            // group's image. Its parent's name therefore identifies the drawing on screen and is
            // compared with item labels.
            TranslatedImage image = transform.GetComponentInChildren<TranslatedImage>();
            if(image != null)
            {
                InvItem[] drawings = KickStarter.runtimeInventory.GetItemsInCategory(4);
                string drawingName = image.transform.parent.name;
                if(_element.title == "Right")
                {
                    for (int i = 0; i < drawings.Length; i++)
                    {
                        if (drawings[i].label == drawingName)
                        {
                            // At the last drawing nothing happens; otherwise the next item's id is
                            // stored, Setup rebuilds the menu from it, and the page sound plays.
                            if (i < drawings.Length - 1)
                            {
                                SelectDrawing(drawings[i + 1]);
                                Setup();
                                pageAud.Play();
                                break;
                            }
                            return;
                        }
                    }
                }
                else if(_element.title == "Left")
                {
                    for (int i = 0; i < drawings.Length; i++)
                    {
                        if (drawings[i].label == drawingName)
                        {
                            if (i > 0)
                            {
                                SelectDrawing(drawings[i - 1]);
                                Setup();
                                pageAud.Play();
                                break;
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    void SelectDrawing(InvItem _Item)
    {
        GVar viewedDrawing = GlobalVariables.GetVariable("ViewedDrawing");

        if (viewedDrawing != null && _Item != null)
        {
            // Setup reads this back as the item id. A null item or a missing variable leaves the
            // stored value unchanged.
            viewedDrawing.SetValue(_Item.id, SetVarMethod.SetValue);
        }
    }

    private void OnDisable()
    {
        // Removing a new delegate works because delegates compare equal when they wrap the same
        // method on the same instance.
        EventManager.OnFinishLoading -= new EventManager.Delegate_Generic(OnLoadedSave);
        EventManager.OnMenuElementClick -= new EventManager.Delegate_OnMenuElementClick(OnMenuElementClick);
        CustomCamera2D.OnAspectChanged -= new EventManager.Delegate_NoParameters(OnAspectChanged);
        menuButtons[0] = null;
        menuButtons[1] = null;
        menuButtons[2] = null;
        menuButtons[3] = null;
    }
}
