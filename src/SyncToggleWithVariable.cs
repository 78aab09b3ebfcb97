/*
 * Each frame copies a global boolean variable, looked up once by VariableId, into a Toggle's isOn.
 */
using AC;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class SyncToggleWithVariable : MonoBehaviour
{
    public int VariableId;
    private Toggle toggle;
    private GVar variable;

    public void Start()
    {
        toggle = GetComponent<Toggle>();

        variable = GlobalVariables.GetVariable(VariableId);
    }

    public void Update()
    {
        if(toggle.isOn != variable.BooleanValue)
        {
            // Recorded before the change because setting isOn raises the toggle's value-changed
            // event within that same call.
            CallALOnClick.IgnoreOnceFor = this.name;

            toggle.isOn = variable.BooleanValue;
        }
    }
}
