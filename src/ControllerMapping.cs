/*
 * Maps the hardware GUID of player 0's last active Rewired joystick to a controller family name:
 * "Xbox", "Playstation" or "Switch". "Xbox" is the fallback outside play mode, after mouse or
 * keyboard input, and for unlisted pads.
 */
using System;
using System.Collections.Generic;
using Rewired;
using UnityEngine;

public static class ControllerMapping
{
    /// <summary>
    /// Filled once by the static constructor before first use. Several GUIDs share one name, so
    /// lookups are many-to-one.
    /// </summary>
    private static Dictionary<Guid, string> ControllerTypeGuids;

    // return controller type name based on current controllers
    public static string GetControllerType()
    {
        if (!Application.isPlaying) return "Xbox"; // early out for editor

        // The cast yields null when the last active controller is a mouse or keyboard, and that
        // case falls through to the default.
        Joystick joystick = Rewired.ReInput.players.GetPlayer(0).controllers.GetLastActiveController() as Joystick;
        if (joystick != null)
        {
            if (ControllerTypeGuids.ContainsKey(joystick.hardwareTypeGuid)) return ControllerTypeGuids[joystick.hardwareTypeGuid];
        }
        return "Xbox";
    }

    /// <summary>
    /// Another pad is supported by adding its Rewired hardware type GUID here. A duplicate GUID
    /// makes the collection initializer's Add throw, which fails the type's initialization.
    /// </summary>
    static ControllerMapping()
    {
        ControllerTypeGuids = new Dictionary<Guid, string>
        {
            // Xbox
            { new Guid("d74a350e-fe8b-4e9e-bbcd-efff16d34115"), "Xbox" },
            { new Guid("19002688-7406-4f4a-8340-8d25335406c8"), "Xbox" },

            // Playstation
            { new Guid("c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb"), "Playstation" },
            { new Guid("71dfe6c8-9e81-428f-a58e-c7e664b7fbed"), "Playstation" },
            { new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f"), "Playstation" },
            { new Guid("5286706d-19b4-4a45-b635-207ce78d8394"), "Playstation" },

            // Switch
            { new Guid("3eb01142-da0e-4a86-8ae8-a15c2b1f2a04"), "Switch" },
            { new Guid("605dc720-1b38-473d-a459-67d5857aa6ea"), "Switch" },
            { new Guid("521b808c-0248-4526-bc10-f1d16ee76bf1"), "Switch" },
            { new Guid("1fbdd13b-0795-4173-8a95-a2a75de9d204"), "Switch" },
            { new Guid("7bf3154b-9db8-4d52-950f-cd0eed8a5819"), "Switch" },
        };
    }
}
