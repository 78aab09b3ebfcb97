/*
 * Positions the InfoModal panel of a named menu either centred or next to the mouse cursor.
 * AssignValues resolves the optional rightBorder object that limits how far right cursor placement
 * may go. Run computes a local offset and writes it, passed through RoundComponents, to the
 * panel's transform, finishing in one call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Modern.FirstPersonComputer;
using CalroRel.Utilities;

namespace AC
{
    [System.Serializable]
    public class ActionShowModal : Action
    {
        /// <summary>
        /// Keyboard or controller input always uses the Center placement, whatever this is set to.
        /// </summary>
        public enum ModalLocation
        {
            MouseCursor,
            Center,
        };

        public GameObject rightBorder;
        public int rightBorderConstantID;

        public ModalLocation modalLocation;

        public string menuName;

        public ActionShowModal ()
        {
            this.isDisplayed = true;
            category = ActionCategory.Menu;
            title = "Show modal";
            description = "Shows an desktop computer info modal.";
        }

        public override void AssignValues (List<ActionParameter> parameters) {
            base.AssignValues(parameters);
            rightBorder = AssignFile(parameters, -1, rightBorderConstantID, rightBorder);
        }

        /// <summary>
        /// The element must exist and be a MenuPanel, since the cast throws otherwise.
        /// </summary>
        public override float Run () {
            // find menu element
            MenuPanel menu = (MenuPanel)PlayerMenus.GetElementWithName(menuName, "InfoModal");

            // get also gameobject
            GameObject modalGO = menu.panel.gameObject;
            
            Vector3 offset = Vector3.zero;

            // get offset
            if (modalLocation == ModalLocation.Center || KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController) {
                Rect modalRect = modalGO.GetComponent<RectTransform>().rect;
                Vector2 mod_size = modalRect.size;
                // The offset works out to (-width/2, 18 + height/2), so a 200 by 100 panel lands
                // at (-100, 68).
                offset = new Vector3(0, 18) - new Vector3(mod_size.x, -mod_size.y) / 2;
            } else {
                if (modalLocation == ModalLocation.MouseCursor) {
                    // Needs a scene object named CursorUI with a RawImage child; the modal sits 8
                    // units right of and below that image's local position.
                    RawImage cursorIcon = GameObject.Find("CursorUI").GetComponentInChildren<RawImage>();
                    Vector3 cursorOffset = new Vector3(8, -8);
                    offset = cursorIcon.rectTransform.localPosition + cursorOffset;
                    // Only x is clamped, to the border's local x; y is kept.
                    if (rightBorder != null && offset.x > rightBorder.transform.localPosition.x) {
                        offset = new Vector3(rightBorder.transform.localPosition.x, offset.y);
                    }
                }
            }

            // modal appears in offset position
            modalGO.transform.localPosition = 
                offset.RoundComponents();

            return 0f;
        }
    }
}
