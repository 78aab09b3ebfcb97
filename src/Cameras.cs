/*
 * Finds the cameras named CamRender, CamMain and CamScroll by GameObject name and caches each in a
 * static field. Later calls skip the scene search until the cached camera is null or destroyed.
 */
using UnityEngine;

public static class Cameras
{
    private static Camera CachedCamRender;
    private static Camera CachedCamMain;
    private static Camera CachedCamScroll;
    public static Camera GetCamRender()
    {
        if (CachedCamRender == null)
        {
            CachedCamRender = GetCamera("CamRender");
        }
        return CachedCamRender;
    }
    public static Camera GetCamScroll()
    {
        if (CachedCamScroll == null)
        {
            CachedCamScroll = GetCamera("CamScroll");
        }
        return CachedCamScroll;
    }
    public static Camera GetCamMain()
    {
        if (CachedCamMain == null)
        {
            CachedCamMain = GetCamera("CamMain");
        }
        return CachedCamMain;
    }
    /// <summary>
    /// If no object has the name, Find yields null and the GetComponent call throws. The exception
    /// is caught and null is returned, so a null result is never cached and the search repeats on
    /// the next call.
    /// </summary>
    private static Camera GetCamera(string name)
    {
        try
        {
            GameObject cameraObject = GameObject.Find(name);
            return cameraObject.GetComponent<Camera>();
        }
        catch (System.Exception)
        {
            // The scroll camera is not used by all scenes,
            // so don't do debug logging in that case.
            if (name != "CamScroll")
            {
                Debug.LogError("ERROR: Failed to find " + name + "! Make sure the default camera prefab is correctly set up in scene.");
            }
        }
        return null;
    }
}
