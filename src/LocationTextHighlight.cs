using AC;

public class LocationTextHighlight : ControllerTextHighlight
{
	public override void UpdateHighlight()
	{
		//only difference between this and ControllerTextHighlight is that the locations use a different label
		var button = PlayerMenus.GetElementWithName("Locations", name) as MenuButton;
		Text.text = KickStarter.runtimeLanguages.GetTranslation(button.hotspotLabel);
	}
}
