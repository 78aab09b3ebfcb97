/*
 * Keeps a static table of footstep audio clips for each ground type, filled from an AssetBundle
 * and handed out as arrays. ReadFootsteps stores the bundle and runs LoadSounds, which rebuilds
 * each type's list by loading clips by asset name and then raises OnFinishLoading. Callers look
 * clips up by enum or by enum description. Before any load, every list is the empty one made by
 * the field initializer, so enum lookups return empty arrays. The table is static state shared by
 * every caller, including FootstepTrigger.
 */
using UnityEngine;
using System.Collections.Generic;
using AC;

public static class Footsteps
{//Handles loading in footstep sounds, as well as supplying them for use.
	/// <summary>
	/// Fourteen lists, one per GroundType value, indexed by casting the enum to int; the string
	/// lookup scans the same 14 indices, so a new ground type needs a larger array and loop bound.
	/// </summary>
	static List<AudioClip>[] lFootSteps = new List<AudioClip>[]{new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),
    new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>(),new List<AudioClip>()};
	/// <summary>
	/// Bundle the clips are loaded from; it stays null until ReadFootsteps sets it, and
	/// HasLoadedAssetBundle reports that.
	/// </summary>
	public static AssetBundle assetBundle;
    /// <summary>
    /// Raised at the end of LoadSounds even if some clips failed to load; with no listeners the
    /// null check skips it.
    /// </summary>
    public static EventManager.Delegate_Generic OnFinishLoading;		// Called once sounds are loaded

    public static bool HasLoadedAssetBundle()
    {
        return assetBundle != null;
    }

    /// <summary>
    /// Needs assetBundle set, since AddSound calls LoadAsset on it. Each type is reset with AddType
    /// before its clips are added, so a second load replaces the lists rather than appending to
    /// them.
    /// </summary>
    static void LoadSounds()
	{
		// Swaps in a new empty list, dropping any clips from an earlier load of this type.
		void AddType(GroundType _Type)
		{
			lFootSteps[(int)_Type] = new List<AudioClip>();
		}

		// Loads one clip by asset name and appends it; a missing asset is logged and skipped, so a
		// type can end up with fewer clips than calls, or none.
		void AddSound(GroundType _Type, string _Sound, bool _bAGS)
		{
			AudioClip newStep = assetBundle.LoadAsset<AudioClip>(_Sound);
			if (newStep != null)
				lFootSteps[(int)_Type].Add(newStep);
			else Debug.Log("ERROR: Failed to load audio clip " + _Sound);
		}

		AddType(GroundType.Wood);
		AddSound(GroundType.Wood, "aOutdoorWood0",false);
		AddSound(GroundType.Wood, "aOutdoorWood1",false);
		AddSound(GroundType.Wood, "aOutdoorWood2",false);
		AddSound(GroundType.Wood, "aOutdoorWood3",false);
		AddSound(GroundType.Wood, "aOutdoorWood4",false);
		AddSound(GroundType.Wood, "aOutdoorWood5",false);
		AddSound(GroundType.Wood, "aOutdoorWood6",false);

		// Loads the same seven asset names as Wood into a separate list, so both types play the
		// same clips; ConcreteOutdoors and StoneOutdoors repeat this pattern.
		AddType(GroundType.WoodOutdoors);
		AddSound(GroundType.WoodOutdoors, "aOutdoorWood0",false);
        AddSound(GroundType.WoodOutdoors, "aOutdoorWood1",false);
		AddSound(GroundType.WoodOutdoors, "aOutdoorWood2",false);
        AddSound(GroundType.WoodOutdoors, "aOutdoorWood3",false);
		AddSound(GroundType.WoodOutdoors, "aOutdoorWood4",false);
        AddSound(GroundType.WoodOutdoors, "aOutdoorWood5",false);
		AddSound(GroundType.WoodOutdoors, "aOutdoorWood6",false);

        AddType(GroundType.Carpet);
        AddSound(GroundType.Carpet, "NewCarpet1",false);
		AddSound(GroundType.Carpet, "NewCarpet2",false);
        AddSound(GroundType.Carpet, "NewCarpet3",false);
		AddSound(GroundType.Carpet, "NewCarpet4",false);
        AddSound(GroundType.Carpet, "NewCarpet5",false);
        AddSound(GroundType.Carpet, "NewCarpet6",false);

		AddType(GroundType.Grass);
		AddSound(GroundType.Grass, "aOutdoorGrass0",false);
		AddSound(GroundType.Grass, "aOutdoorGrass1",false);
		AddSound(GroundType.Grass, "aOutdoorGrass2",false);
		AddSound(GroundType.Grass, "aOutdoorGrass3",false);
		AddSound(GroundType.Grass, "aOutdoorGrass4",false);
		AddSound(GroundType.Grass, "aOutdoorGrass5",false);
		AddSound(GroundType.Grass, "aOutdoorGrass6",false);

        AddType(GroundType.Gravel);
        AddSound(GroundType.Gravel, "aOutdoorGravel0",false);
		AddSound(GroundType.Gravel, "aOutdoorGravel1",false);
        AddSound(GroundType.Gravel, "aOutdoorGravel2",false);
		AddSound(GroundType.Gravel, "aOutdoorGravel3",false);
        AddSound(GroundType.Gravel, "aOutdoorGravel4",false);
 		AddSound(GroundType.Gravel, "aOutdoorGravel5",false);
       	AddSound(GroundType.Gravel, "aOutdoorGravel6",false);

		AddType(GroundType.Puddle);
		AddSound(GroundType.Puddle, "aOutdoorPuddle0",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle1",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle2",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle3",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle4",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle5",false);
		AddSound(GroundType.Puddle, "aOutdoorPuddle6",false);

		AddType(GroundType.WoodHollow);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow",true);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow2",true);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow4",true);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow5",true);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow6",true);
		AddSound(GroundType.WoodHollow, "aFootstep_wood_hollow7",true);

		AddType(GroundType.Forest);
		AddSound(GroundType.Forest, "aFootstep_leaves",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_2",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_3",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_4",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_5",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_6",true);
		AddSound(GroundType.Forest, "aFootstep_leaves_7",true);

        AddType(GroundType.Concrete);
        AddSound(GroundType.Concrete, "aOutdoorConcrete0",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete1",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete2",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete3",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete4",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete5",false);
        AddSound(GroundType.Concrete, "aOutdoorConcrete6",false);

        AddType(GroundType.ConcreteOutdoors);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete0",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete1",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete2",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete3",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete4",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete5",false);
        AddSound(GroundType.ConcreteOutdoors, "aOutdoorConcrete6",false);

        AddType(GroundType.Stone);
        AddSound(GroundType.Stone, "aOutdoorStone0",false);
        AddSound(GroundType.Stone, "aOutdoorStone1",false);
        AddSound(GroundType.Stone, "aOutdoorStone2",false);
        AddSound(GroundType.Stone, "aOutdoorStone3",false);
        AddSound(GroundType.Stone, "aOutdoorStone4",false);
        AddSound(GroundType.Stone, "aOutdoorStone5",false);
        AddSound(GroundType.Stone, "aOutdoorStone6",false);

        AddType(GroundType.StoneOutdoors);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone0",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone1",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone2",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone3",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone4",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone5",false);
        AddSound(GroundType.StoneOutdoors, "aOutdoorStone6",false);

        AddType(GroundType.Dirt);
        AddSound(GroundType.Dirt, "aOutdoorDirt0",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt1",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt2",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt3",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt4",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt5",false);
        AddSound(GroundType.Dirt, "aOutdoorDirt6",false);

        AddType(GroundType.Mud);
        AddSound(GroundType.Mud, "aOutdoorMud0",false);
        AddSound(GroundType.Mud, "aOutdoorMud1",false);
        AddSound(GroundType.Mud, "aOutdoorMud2",false);
        AddSound(GroundType.Mud, "aOutdoorMud3",false);
        AddSound(GroundType.Mud, "aOutdoorMud4",false);
        AddSound(GroundType.Mud, "aOutdoorMud5",false);
        AddSound(GroundType.Mud, "aOutdoorMud6",false);

        // Notify listeners that footsteps have finished loading
        if (OnFinishLoading != null) OnFinishLoading();
    }

    /// <summary>
    /// ToArray gives a fresh copy, so callers cannot change the stored list; a value outside 0 to
    /// 13 throws IndexOutOfRangeException.
    /// </summary>
    public static AudioClip[] GetSoundsForType(GroundType _Type)
	{
		return lFootSteps[(int)_Type].ToArray();
	}
	
	/// <summary>
	/// Compares _Type with Utility.GetEnumDesc for each of the 14 types in order and returns a copy
	/// of the first match. With no match it returns null, whereas the enum overload returns an
	/// empty array for a type that has no clips.
	/// </summary>
	public static AudioClip[] GetSoundsForType(string _Type)
	{
		for (int cnt = 0; cnt < 14; cnt++)
			if (Utility.GetEnumDesc((GroundType)cnt) == _Type)
				return lFootSteps[cnt].ToArray();
		return null;
	}

    /// <summary>
    /// The parameter shadows the static field, hence the class-qualified assignment. Calling again
    /// reloads every list from the new bundle and raises OnFinishLoading again.
    /// </summary>
    public static void ReadFootsteps(AssetBundle assetBundle)
    {
        Footsteps.assetBundle = assetBundle;

        LoadSounds();
    }

}
