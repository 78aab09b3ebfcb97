/*
 * Holds a static table of eleven locations, each with a display name, scene name and unlocked and
 * greyed-out flags, only the first unlocked, beside a parallel array of translation IDs. The
 * static constructor fills both on first use of the class, and Reset rebuilds them from scratch,
 * discarding changed flags. As ITranslatable, an instance hands out each location's name and
 * translation ID by the same index.
 */
using UnityEngine;
using AC;

//Keeps track of the location info and translations

[System.Serializable]
public class LocationInfo
{
    [SerializeField] public bool bUnlocked;
    [SerializeField] public bool bGreyedOut;
    [SerializeField] public string Name = "";
    [SerializeField] public string SceneName = "";

    public LocationInfo (string _Name, string _SceneName="", bool _bUnlocked=false)
    {
        Name = _Name;
        SceneName = _SceneName;
        bUnlocked = _bUnlocked;
    }

    /// <summary>
    /// Copies all four fields into a new instance, so changes to the copy leave the source entry
    /// alone.
    /// </summary>
    public LocationInfo(LocationInfo _info)
    {
        bUnlocked = _info.bUnlocked;
        bGreyedOut = _info.bGreyedOut;
        Name = _info.Name;
        SceneName = _info.SceneName;
    }
}

public class LocationHandler : MonoBehaviour, ITranslatable
{
    public static LocationInfo[] lLocations;
    private static int[] lLocTransIDs;

    public static void Reset()
    {
        lLocations = new LocationInfo[] {
            new LocationInfo("Cemetery", "Graveyard", true),
            new LocationInfo("Rain Residence", "RainResidenceHall"),
            new LocationInfo("Sheriff's Station", "SheriffStation"),
            new LocationInfo("Lakeside Cabin", "CabinExterior"),
            new LocationInfo("Church", "Church"),
            new LocationInfo("Nature Reserve", "NatureReserve"),
            new LocationInfo("Clinic", "ClinicExterior"),
            new LocationInfo("The Black Hats", "BlackHats"),
            new LocationInfo("Storage Unit", "StorageUnit"),
            new LocationInfo("Parowan Peak", "ParowanPeak"),
            new LocationInfo("Conwell Woods", "ConwellWoods")
        };

        // Sized to the location table so indexes line up; every ID starts at -1 and nothing here
        // changes it.
        lLocTransIDs = new int[lLocations.Length];
        for (int i = 0; i < lLocTransIDs.Length; i ++)
        {
            lLocTransIDs[i] = -1;
        }
    }

    static LocationHandler()
    {
        Reset();
    }

    public string GetTranslatableString(int index)
    {
        return lLocations[index].Name;
    }

    public int GetTranslationID(int index)
    {
        return lLocTransIDs[index];
    }
}
