/*
 * Pairs an exit hotspot with the fires under this object; Fires collects the children that have an
 * EntryPosition, and SetExitEnabled turns the hotspot on and hides this object, or the reverse.
 */
using AC;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ForestExit : MonoBehaviour
{
    public Hotspot ExitTrigger;

    public GameObject FiresParent => gameObject;

    private List<GameObject> fires;

    public List<GameObject> Fires
    {
        // Returns an empty list before Start runs.
        get => fires ?? new List<GameObject>();
        private set => fires = value;
    }

    public void Start()
    {
        Fires = FiresParent.GetChildren().Where(x => x.GetComponent<EntryPosition>() != null).ToList();
    }

    public void SetExitEnabled(bool isEnabled)
    {
        FiresParent.SetActive(!isEnabled);

        if (isEnabled)
        {
            ExitTrigger.TurnOn();
        }
        else
        {
            ExitTrigger.TurnOff();
        }
    }
}
