/*
 * Every frame, sets the AlarmClock on this object to enabled or disabled to match bEnable.
 */
using UnityEngine;

public class StartAlarm : MonoBehaviour
{
    public bool bEnable;

    void Start()
    {
        
    }

    void Update()
    {
        if(bEnable == true) {
            GetComponent<AlarmClock>().enabled = true;
        } else {
            GetComponent<AlarmClock>().enabled = false;
        }
    }
}
