/*
 * Lays out a forest scene: it either puts objects, ground patches, mists, light beams and fires at
 * fixed entry positions, or scatters them randomly from a stored seed, and it decides which exits
 * are open. Start collects the children of each spawn area and looks up the scene and global
 * variables, so it must run before any public method. Each placement moves an object, activates it
 * and, if it has a polygon collider, cuts that shape out of the navigation mesh. That is why both
 * layout passes clear the mesh holes first. Objects that are not placed are deactivated, and
 * RandomizerRun fires when a pass ends.
 */
using AC;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ElementsRandomizer : MonoBehaviour
{
    /// <summary>
    /// Attempts per object before TryRepeatedly gives up and the object is disabled.
    /// </summary>
    private const int maxSpawnAreaTries = 100;

    /// <summary>
    /// The children of these three areas are the objects to place, and each area's bounds are where
    /// random points are drawn.
    /// </summary>
    public PolygonCollider2D ElementSpawnArea;
    public PolygonCollider2D PatchSpawnArea;
    public PolygonCollider2D MistsSpawnArea;

    public ForestExit WestExit;
    public ForestExit EastExit;
    public ForestExit NorthExit;
    public ForestExit SouthExit;

    /// <summary>
    /// Its LightBeam children become the beam pool.
    /// </summary>
    public GameObject BeamParent;

    /// <summary>
    /// Its position, doubled, is used as the view size in GetRandomEdgePosition, which treats the
    /// view as centred on the origin.
    /// </summary>
    public Transform ScreenCorner;

    public SpriteRenderer Foreground;
    public SpriteRenderer Background;
    /// <summary>
    /// Mirrored along x whenever the background is flipped, so the paths follow the flipped art.
    /// </summary>
    public Moveable Paths;

    /// <summary>
    /// Indexed by the numbers kept in the previous-foreground and previous-background variables.
    /// </summary>
    public List<Sprite> Foregrounds;
    public List<Sprite> Backgrounds;

    /// <summary>
    /// SetEntryPositions cuts this out of the navigation mesh unless the pass-out scene is running.
    /// </summary>
    public PolygonCollider2D BikeCollider;

    /// <summary>
    /// Pools filled from the spawn areas' children in Start.
    /// </summary>
    private List<GameObject> groundPatches = new List<GameObject>();
    private List<GameObject> elements = new List<GameObject>();
    private List<GameObject> mists = new List<GameObject>();
    private List<LightBeam> beams = new List<LightBeam>();

    private GVar targetLeaveDirection;
    private GVar enterDirection;
    private GVar isInEntryScene;
    private GVar firesActive;
    private GVar leftPassOutScene;
    private GVar forestProgress;

    /// <summary>
    /// True while fires burn and the player has not left the pass-out scene; it keeps the bike hole
    /// off the mesh and the north entry closed.
    /// </summary>
    private bool isKathyInPassOutScene => firesActive.BooleanValue && !leftPassOutScene.BooleanValue;

    /// <summary>
    /// RandomizeScene seeds from this value, and only MovedToNewScene replaces it, so re-running in
    /// the same scene reproduces the same layout.
    /// </summary>
    private GVar randomSeed;
    private GVar previousForeground;
    private GVar previousBackground;
    /// <summary>
    /// Sprite indexes picked by the last RandomizeScene, which MovedToNewScene copies into the
    /// stored variables.
    /// </summary>
    private int currentForeground;
    private int currentBackground;


    /// <summary>
    /// Raised at the end of both SetEntryPositions and RandomizeScene, after all placing is done.
    /// </summary>
    public static event System.Action RandomizerRun;

    void Start()
    {
        elements = ElementSpawnArea.gameObject.GetChildren();
        groundPatches = PatchSpawnArea.gameObject.GetChildren();
        mists = MistsSpawnArea.gameObject.GetChildren();
        beams = BeamParent.GetComponentsInChildren<LightBeam>().ToList();

        targetLeaveDirection = LocalVariables.GetVariable("TargetLeaveDirection");
        enterDirection = LocalVariables.GetVariable("EnterDirection");
        isInEntryScene = LocalVariables.GetVariable("IsInEntryScene");
        firesActive = LocalVariables.GetVariable("FiresActive");
        leftPassOutScene = LocalVariables.GetVariable("LeftPassOutScene");
        forestProgress = GlobalVariables.GetVariable("ForestProgress");
        
        randomSeed = LocalVariables.GetVariable("RandomizationSeed");
        previousForeground = LocalVariables.GetVariable("PreviousForegroundNumber");
        previousBackground = LocalVariables.GetVariable("PreviousBackgroundNumber");
    }

    [ContextMenu("Set entry positions")]
    public void SetEntryPositions()
    {
        // Each placed collider adds a new hole, so old holes are cleared first to keep a previous
        // layout's holes from lingering.
        KickStarter.sceneSettings.navMesh.RemoveAllHoles();

        SetEntryPositions(groundPatches);
        SetEntryPositions(elements);

        // While fires burn, mists and beams are hidden instead of placed.
        if (!firesActive.BooleanValue)
        {
            SetEntryPositions(mists);
            SetEntryPositions(beams.Select(x => x.gameObject).ToList());
        }
        else
        {
            Disable(mists);
            Disable(beams.Select(x => x.gameObject).ToList());
        }

        // Runs before the fires are placed, so each exit's fire group is already shown or hidden;
        // placing a fire activates the fire itself, but it stays hidden while its group is
        // inactive.
        UpdateExitObjects();

        if (firesActive.BooleanValue)
        {
            SetEntryPositions(WestExit.Fires);
            SetEntryPositions(EastExit.Fires);
            SetEntryPositions(NorthExit.Fires);
            SetEntryPositions(SouthExit.Fires);
        }

        if (!isKathyInPassOutScene)
        {
            KickStarter.sceneSettings.navMesh.AddHole(BikeCollider);
        }

        RandomizerRun?.Invoke();
    }

    /// <summary>
    /// Moves each object to its EntryPosition; an object without that component is deactivated, so
    /// a pool can hold objects that only appear in random layouts.
    /// </summary>
    private void SetEntryPositions(List<GameObject> objects)
    {
        foreach (GameObject element in objects)
        {
            EntryPosition entryPosition = element.GetComponent<EntryPosition>();

            if (entryPosition)
            {
                PositionElement(element, entryPosition.Position);
            }
            else
            {
                Disable(element);
            }
        }
    }

    /// <summary>
    /// Candidate exits, in upper case to match the upper-cased entry direction.
    /// </summary>
    string[] directions = { "NORTH", "SOUTH", "WEST", "EAST" };
    /// <summary>
    /// Outside the fixed fire case, it draws until the exit differs from the entry and is allowed;
    /// for example, an entry from NORTH during the entry scene leaves only SOUTH or EAST.
    /// </summary>
    public void SetRandomExit()
    {
        string exitToSet;

        if (firesActive.BooleanValue && isInEntryScene.BooleanValue)
        {
            exitToSet = "WEST";
        }
        else
        {
            // Upper-cased so that a stored value such as "north" still excludes NORTH.
            string entryDirection = enterDirection.TextValue.ToUpper();

            do
            {
                exitToSet = directions[UnityEngine.Random.Range(0, directions.Length)];
            }
            while (exitToSet == entryDirection || !IsExitValid(exitToSet, entryDirection));
        }

        targetLeaveDirection.TextValue = exitToSet;
        UpdateExitObjects();
    }

    /// <summary>
    /// Rejects WEST only while the entry scene is running.
    /// </summary>
    private bool IsExitValid(string exit, string entry)
    {
        // Not valid during entry scene:
        return !isInEntryScene.BooleanValue || exit != "WEST";
    }

    /// <summary>
    /// True when fires burn and ForestProgress is 2 or more.
    /// </summary>
    public bool IsShowingMedley => firesActive.BooleanValue && forestProgress.IntegerValue > 1;

    private bool IsOpposite(string exit, string entry)
    {
        return
            (EitherIsDirection(entry, exit, "NORTH") && EitherIsDirection(entry, exit, "SOUTH"))
            || (EitherIsDirection(entry, exit, "WEST") && EitherIsDirection(entry, exit, "EAST"));
    }

    private bool EitherIsDirection(string d1, string d2, string expected) => d1 == expected || d2 == expected;

    /// <summary>
    /// With no fires, every exit is open; with fires, only the target exit and the entry are open,
    /// and a north entry stays closed during the pass-out scene. SetExitEnabled shows an exit's
    /// fires exactly when that exit is closed.
    /// </summary>
    private void UpdateExitObjects()
    {
        string exitDirection = targetLeaveDirection.TextValue.ToUpper();
        string entryDirection = enterDirection.TextValue.ToUpper();

        WestExit.SetExitEnabled(!firesActive.BooleanValue || exitDirection == "WEST" || entryDirection == "WEST");
        EastExit.SetExitEnabled(!firesActive.BooleanValue || exitDirection == "EAST" || entryDirection == "EAST");
        NorthExit.SetExitEnabled(!firesActive.BooleanValue || exitDirection == "NORTH" || (entryDirection == "NORTH" && !isKathyInPassOutScene));
        SouthExit.SetExitEnabled(!firesActive.BooleanValue || exitDirection == "SOUTH" || entryDirection == "SOUTH");
    }

    public void MovedToNewScene()
    {
        // A new seed from the frame count gives the next scene a new layout, and the current
        // sprite indexes become the ones the next scene must avoid.
        randomSeed.IntegerValue = Time.frameCount;

        previousForeground.IntegerValue = currentForeground;
        previousBackground.IntegerValue = currentBackground;
    }

    [ContextMenu("Randomize scene")]
    public void RandomizeScene()
    {
        // Seeding first makes every draw below repeat for the same stored seed, so changing the
        // order or number of draws changes every layout produced from a given seed.
        UnityEngine.Random.InitState(randomSeed.IntegerValue);

        RandomizeForeground();
        RandomizeBackground();
        // RandomizeElements clears the mesh holes, so it must run before patches, mists and beams
        // add theirs.
        RandomizeElements();
        RandomizePatches();
        RandomizeMists();
        RandomizeBeams();

        // As in SetEntryPositions, exits are set before the fires are scattered.
        UpdateExitObjects();

        if (firesActive.BooleanValue)
        {
            RandomizeFires(WestExit.Fires);
            RandomizeFires(EastExit.Fires);
            RandomizeFires(NorthExit.Fires);
            RandomizeFires(SouthExit.Fires);
        }

        RandomizerRun?.Invoke();
    }

    private void RandomizeForeground()
    {
        currentForeground = GetNonRepeatingRandom(previousForeground.IntegerValue, Foregrounds.Count);

        Foreground.sprite = Foregrounds[currentForeground];
        // Random.Range with int bounds excludes the upper bound, so this is a coin flip between 0
        // and 1.
        Foreground.flipX = UnityEngine.Random.Range(0, 2) == 1;
    }

    private void RandomizeBackground()
    {
        currentBackground = GetNonRepeatingRandom(previousBackground.IntegerValue, Backgrounds.Count);

        Background.sprite = Backgrounds[currentBackground];
        
        bool flip = UnityEngine.Random.Range(0, 2) == 1;
        Background.flipX = flip;
        // A negative x scale mirrors the paths whenever the background is flipped.
        Paths.transform.localScale = new Vector2(flip ? -1 : 1, 1);
    }

    /// <summary>
    /// Redraws until the index differs from the previous one: with previous 2 and max 4, the result
    /// is 0, 1 or 3. A previous value outside 0 to max-1 never forces a redraw.
    /// </summary>
    private int GetNonRepeatingRandom(int previous, int max)
    {
        int current;

        do
        {
            current = UnityEngine.Random.Range(0, max);
        }
        while (current == previous);

        return current;
    }

    private void RandomizeElements()
    {
        // The upper bound is exclusive, so with 10 elements, 5 to 9 are placed and the rest are
        // disabled.
        RandomElements<GameObject> randomElements = RandomElements<GameObject>.Get(elements, elements.Count / 2, elements.Count);

        // Element holes are cut from a clean mesh, and the patches, mists and beams placed
        // afterwards add to it.
        KickStarter.sceneSettings.navMesh.RemoveAllHoles();

        this.TryRepeatedly(randomElements.ToUse, (element, usedPositions) =>
        {
            Vector2 position = ElementSpawnArea.bounds.RandomPointInBounds().ToVector2();

            // Rejects points outside the polygon or closer than 2 units to an object already
            // placed, because SmallestDistance returns a squared distance, which is compared with
            // 4.
            if (!ElementSpawnArea.OverlapPoint(position) || SmallestDistance(usedPositions, position) < 4f)
                return null;

            PositionElement(element, position);
            return position;
        },
        element =>
        {
            // Objects that found no spot join the unused ones and are disabled with them.
            randomElements.ToDisable.Add(element);
        });

        Disable(randomElements.ToDisable);
    }

    private void RandomizePatches()
    {
        // Keeps all but one or two patches: with 8 patches, 6 or 7 are used.
        RandomElements<GameObject> randomElements = RandomElements<GameObject>.Get(groundPatches, groundPatches.Count - 2, groundPatches.Count);

        this.TryRepeatedly(randomElements.ToUse, (element, usedPositions) =>
        {
            Vector2 position = PatchSpawnArea.bounds.RandomPointInBounds().ToVector2();

            if (!PatchSpawnArea.OverlapPoint(position) || SmallestDistance(usedPositions, position) < 4f)
                return null;

            PositionElement(element, position);
            return position;
        },
        element =>
        {
            randomElements.ToDisable.Add(element);
        });

        Disable(randomElements.ToDisable);
    }

    private void RandomizeMists()
    {
        if (firesActive.BooleanValue)
        {
            Disable(mists);
            return;
        }

        // As with patches, one or two mists are left out.
        RandomElements<GameObject> randomElements = RandomElements<GameObject>.Get(mists, mists.Count - 2, mists.Count);
        // Spacing is a fraction of the area height: a height of 12 with 3 mists gives 2. Only the
        // y coordinates are measured, so the kept position has its x zeroed.
        float minDistance = MistsSpawnArea.bounds.size.y / (mists.Count * 2); 

        this.TryRepeatedly(randomElements.ToUse, (element, usedPositions) =>
        {
            // Only the area's bounding box limits this point; no polygon test is made here.
            Vector2 position = MistsSpawnArea.bounds.RandomPointInBounds().ToVector2();

            // The squared distance is compared with the squared minDistance.
            if (SmallestDistance(usedPositions, new Vector2(0, position.y)) < minDistance * minDistance)
                return null;

            PositionElement(element, position);
            return new Vector2(0, position.y);
        },
        element =>
        {
            randomElements.ToDisable.Add(element);
        });

        Disable(randomElements.ToDisable);
    }

    private void RandomizeBeams()
    {
        if (firesActive.BooleanValue)
        {
            Disable(beams.Select(x => x.gameObject).ToList());
            return;
        }

        // One or two beams are left out, as with patches.
        RandomElements<LightBeam> randomElements = RandomElements<LightBeam>.Get(beams, beams.Count - 2, beams.Count);

        this.TryRepeatedly(randomElements.ToUse, (lightBeam, usedPositions) =>
        {
            // Each beam starts on the edge named by its Edge field; any other edge makes
            // GetRandomEdgePosition throw.
            Vector2 position = GetRandomEdgePosition(lightBeam.Edge);

            // 9 is a squared distance, so beams stay at least 3 units apart.
            if (SmallestDistance(usedPositions, position) < 9f)
                return null;
            
            PositionElement(lightBeam.gameObject, position);
            return position;
        },
        lightBeam =>
        {
            randomElements.ToDisable.Add(lightBeam);
        });

        Disable(randomElements.ToDisable.Select(x => x.gameObject).ToList());
    }

    /// <summary>
    /// Scatters each fire within 0.5 units of its EntryPosition, which returns the marker or the
    /// spot saved in Awake rather than the current position, so repeated passes do not drift.
    /// </summary>
    private void RandomizeFires(List<GameObject> fires)
    {
        float fireOffsetRange = 0.5f;

        foreach (GameObject fire in fires)
        {
            // Fires holds only children with an EntryPosition, so this lookup finds one.
            Vector2 firePosition = fire.GetComponent<EntryPosition>().Position;
            PositionElement(fire, firePosition + UnityEngine.Random.insideUnitCircle * fireOffsetRange);
        }
    }

    /// <summary>
    /// With ScreenCorner at (-10, 6), Left gives x = -10 and y from 6 down to -1, and Up gives y =
    /// 6 and x from -10 up to 7; the margins keep beams off the far end of each edge.
    /// </summary>
    private Vector2 GetRandomEdgePosition(AC_Direction edge)
    {
        Vector2 resolution = ScreenCorner.position.ToVector2() * 2;

        float minLateralMargin = 5f;
        float minVerticalMargin = 3f;

        if (edge == AC_Direction.Left)
        {
            return resolution / 2 - new Vector2(0, UnityEngine.Random.Range(0, resolution.y - minLateralMargin));
        }
        else if (edge == AC_Direction.Up)
        {
            return resolution / 2 + new Vector2(UnityEngine.Random.Range(0, Mathf.Abs(resolution.x) - minVerticalMargin), 0);
        }
        else
        {
            throw new Exception("Only left and up can be used for light beams!");
        }
    }

    /// <summary>
    /// Places each item in list order, calling tryAction up to 100 times; a non-null result is
    /// recorded so that later items keep their distance from it. An item that never succeeds goes
    /// to failed and a warning is logged, and the next item still runs. usedPositions is new for
    /// each call, so spacing applies only within one kind of object.
    /// </summary>
    private void TryRepeatedly<T>(List<T> elements, Func<T, List<Vector2>, Vector2?> tryAction, Action<T> failed = null) where T : UnityEngine.Object
    {
        List<Vector2> usedPositions = new List<Vector2>();

        foreach (T element in elements)
        {
            bool positionSet = false;

            for (int i = 0; i < maxSpawnAreaTries; i++)
            {
                Vector2? position = tryAction(element, usedPositions);

                if (position.HasValue)
                {
                    positionSet = true;
                    usedPositions.Add(position.Value);
                    break;
                }
            }

            if (!positionSet)
            {
                failed?.Invoke(element);
                Debug.LogWarning($"Unable to place {element.name} anywhere after {maxSpawnAreaTries} tries");
            }
        }
    }

    private double SmallestDistance(List<Vector2> usedPositions, Vector2 newPosition)
    {
        // Gives float.MaxValue when nothing is placed yet, so the first attempt never fails on
        // spacing; otherwise the result is the smallest squared distance.
        if (usedPositions.Count == 0) return float.MaxValue;
        return usedPositions.Min(x => (newPosition - x).sqrMagnitude);
    }

    /// <summary>
    /// Moves and activates the object, and cuts its PolygonCollider2D, if any, out of the
    /// navigation mesh.
    /// </summary>
    private static void PositionElement(GameObject element, Vector2 newPosition)
    {
        element.transform.position = newPosition;

        Enable(element);

        PolygonCollider2D bounds = element.GetComponent<PolygonCollider2D>();

        if (bounds)
        {
            KickStarter.sceneSettings.navMesh.AddHole(bounds);
        }
    }

    private static void Enable(GameObject element)
    {
        element.SetActive(true);

        // Re-enables FollowSortingMap, which Disable turned off, and calls RereadOriginalDepth
        // after the move.
        FollowSortingMap sortingMap = element.GetComponent<FollowSortingMap>();

        if (sortingMap)
        {
            sortingMap.enabled = true;
            sortingMap.RereadOriginalDepth();
        }
    }

    private static void Disable(List<GameObject> toDisable)
    {
        foreach (GameObject element in toDisable)
        {
            Disable(element);
        }
    }

    private static void Disable(GameObject element)
    {
        element.SetActive(false);

        // FollowSortingMap is turned off here, and Enable turns it back on.
        FollowSortingMap sortingMap = element.GetComponent<FollowSortingMap>();

        if (sortingMap != null)
        {
            sortingMap.enabled = false;
        }
    }
}
