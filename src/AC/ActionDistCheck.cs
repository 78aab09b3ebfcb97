/*
 * A two-way check on the world distance between two objects: output 0 when they are within dist of
 * each other, output 1 otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AC
{

	[System.Serializable]
	public class ActionDistCheck : ActionCheckMultiple
	{

		public GameObject obFirst;
		public int constIDFirst;
		protected GameObject runtimeObFirst;

		public GameObject obSecond;
		public int constIDSecond;
		protected GameObject runtimeobSecond;

		public float dist;


		public ActionDistCheck()
		{
			this.isDisplayed = true;
			category = ActionCategory.Object;
			title = "Distance Check";
			description = "Checks if two objects are close enough to one another.";
			numSockets = 2;
		}


		override public float Run()
		{
			return 0;
		}


		override public ActionEnd End(List<Action> actions)
		{
			// Uses full 3D positions, so a difference in height counts toward the distance.
			float _dist = (runtimeObFirst.transform.position - runtimeobSecond.transform.position).magnitude;
			// The bound is inclusive: objects 3 units apart with dist 3 take output 0, while at
			// 3.01 units they take output 1.
			return ProcessResult ((_dist <= dist) ? 0 : 1, actions);
		}


		override public void AssignValues(List<ActionParameter> parameters)
		{
			runtimeObFirst = AssignFile(parameters, -1, constIDFirst, obFirst);
			runtimeobSecond = AssignFile(parameters, -1, constIDSecond, obSecond);
		}
	}

}
