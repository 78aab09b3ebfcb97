/*
 * Marks the chosen puzzle as solved by passing the enum's integer value to PuzzleFlags.SetSolved,
 * finishing in the same call.
 */
using UnityEngine;

namespace AC
{

 /** Settting Puzzle Flag as solved
 */
 [System.Serializable]
 public class ActionSetPuzzleFlag : Action {
   
   /// <summary>
   /// Its integer value is what PuzzleFlags receives.
   /// </summary>
   public ePuzzleFlag PuzzleFlag; 
   
   public ActionSetPuzzleFlag () {
     this.isDisplayed = true;
		 category = ActionCategory.Variable;
     title = "Puzzles/Set Solved";
     description = "Marks a puzzle as solved.";
   }

   public override float Run() {
		 PuzzleFlags.SetSolved ((int) PuzzleFlag);
     return 0f;
   }
   
 }

}
