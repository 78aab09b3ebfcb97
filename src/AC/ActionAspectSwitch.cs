/*
 * A branching action that picks one of six outputs from the current screen aspect ratio. Run
 * finishes at once and End does the work. It tests 4:3, 16:10, 16:9 and 21:9 through AspectHelper
 * in that order. It then asks CustomCamera2D whether the screen is wider than 16:9, and otherwise
 * falls back to the narrower-than-16:9 output.
 */
using UnityEngine;
using System.Collections.Generic;
using System.ComponentModel;

namespace AC
{
	[System.Serializable]
	public class ActionAspectSwitch : ActionCheckMultiple
	{

		public ActionAspectSwitch ()
		{
			this.isDisplayed = true;
			category = ActionCategory.Camera;
			title = "Check Aspect Ratio";
			description = "Branches all aspect ratios into separate outputs.";
			numSockets = 6;
		}


		override public float Run ()
		{
			return 0;
		}


		override public ActionEnd End (List<Action> actions)
		{
			Aspects aspect = Aspects.aspNarrower16by9;

			if (AspectHelper.IsAspect (AspectHelper.Aspect4by3))
				aspect = Aspects.asp4by3;
			else if (AspectHelper.IsAspect (AspectHelper.Aspect16by10))
				aspect = Aspects.asp16by10;
			else if (AspectHelper.IsAspect (AspectHelper.Aspect16by9))
				aspect = Aspects.asp16by9;
			else if (AspectHelper.IsAspect (AspectHelper.Aspect21by9))
				aspect = Aspects.asp21by9;
			else if (CustomCamera2D.IsAspectWiderThan16by9 ())
				aspect = Aspects.aspWider16by9;

			// The enum's declared order is the socket order, so socket 0 is 4:3 and socket 5 is
			// wider than 16:9.
			return ProcessResult ((int) aspect, actions);
        }

        private enum Aspects
		{
			[Description("4:3")]asp4by3,
			[Description("16:10")]asp16by10,
			[Description("16:9")]asp16by9,
			[Description("21:9")]asp21by9,
			[Description("Other narrower than 16:9")]aspNarrower16by9,
			[Description("Other wider than 16:9")]aspWider16by9,
			NumAspects
		}

    }

}
