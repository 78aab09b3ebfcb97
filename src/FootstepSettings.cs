/*
 * On enable, publishes this scene's default ground type and reverb preset to static fields that
 * character components read. On awake, loads the footsteps asset bundle from StreamingAssets
 * unless Footsteps reports it is already loaded.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FootstepSettings : MonoBehaviour
{
    public GroundType         DefaultGroundType;
    public AudioReverbPreset  DefaultReverbPreset;

    public static GroundType SceneGroundType;
    public static AudioReverbPreset SceneReverbPreset;

    public void OnEnable()
    {
        SceneGroundType = DefaultGroundType;
        SceneReverbPreset = DefaultReverbPreset;
    }

    public void Awake()
    {
        StartCoroutine(LoadFootsteps());
    }

    IEnumerator LoadFootsteps()
    {
        if (!Footsteps.HasLoadedAssetBundle())
        {
            var root = Application.streamingAssetsPath;
            var path = System.IO.Path.Combine(root, "footsteps");
            var assetBundleRequest = AssetBundle.LoadFromFileAsync(path);
            // The coroutine waits here until the async load finishes, then hands the bundle to
            // Footsteps.ReadFootsteps.
            yield return assetBundleRequest;
            Footsteps.ReadFootsteps(assetBundleRequest.assetBundle);
        }
    }
}
