/*
 * Holds a free-text note in an action list; it has no Run behaviour of its own.
 */
using UnityEngine;


namespace AC
{
	[System.Serializable]
	public class ActionTodo : Action
	{
		public string TodoNote = "";


		public ActionTodo()
		{
			this.isDisplayed = true;
			this.category = ActionCategory.Custom;
			this.title = "Todo";
			this.description = "Marks that more work is needed.";
		}




	}

}
