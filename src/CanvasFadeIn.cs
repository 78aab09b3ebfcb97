/*
 * A waitable step that fades in this object's CanvasFader. It reports finished once the fader's
 * fadeRoutine is null.
 */
using AC;

public class CanvasFadeIn : WaitableScript
{
	private CanvasFader fader;

	private void Start()
	{
		this.fader = this.GetComponent<CanvasFader>();
	}
	public override void Run()
	{
		this.fader.FadeIn();
	}

	public override void Skip()
	{
		this.fader.StopFade();
	}

	public override bool IsFinished()
	{
		return this.fader.fadeRoutine == null;
	}
}
