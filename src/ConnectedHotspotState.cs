/*
 * Mirrors whether a scene hotspot's GameObject is active onto the visibility of the element named
 * after UIHotspot in the menu that owns this object's canvas, refreshing that menu's visible
 * elements whenever the two differ.
 */
using AC;
using UnityEngine;

public class ConnectedHotspotState : MonoBehaviour
{
    public Hotspot UIHotspot;
    public int SceneHotspotID;

    private Hotspot sceneHotspot;
    private Menu menu;
    private MenuElement element;
    bool hasStarted;

    private void OnEnable()
    {
        // Unity calls OnEnable before Start, so the lookups wait for Start, which sets the flag
        // and then calls this itself.
        if (!hasStarted)
        {
            return;
        }

        sceneHotspot = Serializer.returnComponent<Hotspot>(SceneHotspotID);
        menu = KickStarter.playerMenus.GetMenuWithCanvas(GetComponentInParent<Canvas>());
        element = menu.GetElementWithName(UIHotspot.name);
    }

    void Start()
    {
        hasStarted = true;
        OnEnable();
    }

    void Update()
    {
        if (sceneHotspot != null)
        {
            if (element.IsVisible != sceneHotspot.gameObject.activeInHierarchy)
            {
                element.IsVisible = sceneHotspot.gameObject.activeInHierarchy;
                menu.ResetVisibleElements();
            }
        }
    }

}
