/*
 * Shows the translated hotspot label of the "BikeChange" button named after this object, with
 * "Bike" removed from the name.
 */
using AC;

public class BikeTextHighlight : ControllerTextHighlight
{
	public override void UpdateHighlight()
	{
		var bike = PlayerMenus.GetElementWithName("BikeChange", name.Replace("Bike", "")) as MenuButton;
		Text.text = KickStarter.runtimeLanguages.GetTranslation(bike.hotspotLabel);
	}
}
