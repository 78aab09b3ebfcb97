/*
 * Declares a component with no fields or methods of its own.
 */
using AC;
using HeathenEngineering.Core.UIX.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuHotspotHighlight : MonoBehaviour
{
}
