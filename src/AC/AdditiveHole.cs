/*
 * Empty marker component; ControllerNavigationValidator lets targets stand anywhere inside nav
 * mesh holes that carry it.
 */
using UnityEngine;


namespace AC
{
    public class AdditiveHole : MonoBehaviour
    {
        
    }
}
