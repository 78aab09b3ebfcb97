// Plain stand-in for the Adventure Creator toolkit: AC_Trigger.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
	// Checks each object in obsToDetect against its Collider2D every frame; on enter (triggerType 0), while
	// inside (1) or on exit (2) it raises OnRunTrigger and runs its Actions.
	public class AC_Trigger : ActionList
	{
		public int triggerType;
		public List<GameObject> obsToDetect = new List<GameObject> ();
		public List<bool> lastFrameWithins = new List<bool> ();

		protected override void Update ()
		{
			base.Update ();
			Collider2D area = GetComponent<Collider2D> ();
			if (area == null) return;
			for (int i = 0; i < obsToDetect.Count && i < lastFrameWithins.Count; i++)
			{
				if (obsToDetect[i] == null) continue;
				bool within = area.OverlapPoint (obsToDetect[i].transform.position);
				bool fire = (triggerType == 0 && within && !lastFrameWithins[i]) || (triggerType == 1 && within) || (triggerType == 2 && !within && lastFrameWithins[i]);
				lastFrameWithins[i] = within;
				if (fire)
				{
					EventManager.Call_OnRunTrigger (this, obsToDetect[i]);
					if (!IsRunning ()) Interact ();
				}
			}
		}
	}
}
