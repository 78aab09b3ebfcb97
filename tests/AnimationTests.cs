/*
 * Checks the sprite and animation actions against a player character built with a SpriteRenderer,
 * a PowerTools SpriteAnim and a child Shadow renderer. Lists are built with List and often end
 * with a Tint action. Each test steps frames and reads flip, shadow, sprite, colour and animation
 * state to show when an action holds the list and what it restores when it ends. The final colour
 * doubles as a marker of which branch a check or wait took.
 */
using System.Collections.Generic;
using AC;
using PowerTools;
using UnityEngine;
using Xunit;

public class AnimationTests
{
	/// <summary>
	/// Wraps the actions in a new ActionList in the order given, without running it.
	/// </summary>
	static ActionList List(params AC.Action[] actions)
	{
		ActionList list = new GameObject("List").AddComponent<ActionList>();
		list.actions = new List<AC.Action>(actions);
		return list;
	}

	static ActionSetSpriteColor Tint(GameObject ob, Color color)
	{
		ActionSetSpriteColor tint = ScriptableObject.CreateInstance<ActionSetSpriteColor>();
		tint.tintObj = ob;
		tint.tintColor = color;
		// This ending stops the list after the tint. A branch that jumps to a Tint therefore ends
		// there, and any action after it runs only if reached some other way.
		tint.endings.Add(new ActionEnd(true));
		return tint;
	}

	/// <summary>
	/// The child renderer is the shadow that the play action's m_bDisableShadow turns off while a
	/// clip plays.
	/// </summary>
	static SpriteRenderer Kathy()
	{
		SpriteRenderer kathy = new GameObject("Kathy").AddComponent<SpriteRenderer>();
		kathy.gameObject.AddComponent<Player>();
		kathy.gameObject.AddComponent<SpriteAnim>();
		new GameObject("Shadow").AddComponent<SpriteRenderer>().transform.SetParent(kathy.transform);
		return kathy;
	}

	[Fact]
	public void CharacterAnimationPlaysThenSpriteIsSetAndChecked()
	{
		TestGame.Start();
		SpriteRenderer kathy = Kathy();
		SpriteRenderer shadow = kathy.transform.Find("Shadow").GetComponent<SpriteRenderer>();
		ActionPlayCharAnim play = ScriptableObject.CreateInstance<ActionPlayCharAnim>();
		play.m_RunTimeChar = kathy.GetComponent<Player>();
		play.clip = new AnimationClip { length = 0.5f };
		play.m_bFlipped = true;
		play.m_bDisableShadow = true;
		ActionSetSprite set = ScriptableObject.CreateInstance<ActionSetSprite>();
		set.spriteRendererOb = kathy.gameObject;
		set.sprite = new Sprite { name = "kneeling" };
		ActionCheckSprite check = ScriptableObject.CreateInstance<ActionCheckSprite>();
		check.renderObj = kathy.gameObject;
		check.lSprites.Add(set.sprite);
		check.endings.Add(new ActionEnd());
		// A sprite found in lSprites takes the first ending on to the red tint. Any other sprite
		// takes the second ending, which stops the list untinted.
		check.endings.Add(new ActionEnd(true));
		ActionList list = List(play, set, check, Tint(kathy.gameObject, Color.red));

		list.Interact();
		TestGame.Frames(2);
		SpriteAnim anim = kathy.GetComponent<SpriteAnim>();
		Assert.True(anim.IsPlaying(play.clip));
		Assert.Equal(CharState.Custom, kathy.GetComponent<Player>().charState);
		Assert.True(kathy.flipX);
		Assert.False(shadow.enabled);
		Assert.Null(kathy.sprite);

		// About 37 frames have passed in total, past the half-second clip, so the flip and shadow
		// are restored and the list has gone on to set the sprite and tint.
		TestGame.Frames(35);
		Assert.False(anim.IsPlaying());
		Assert.False(kathy.flipX);
		Assert.True(shadow.enabled);
		Assert.Equal("kneeling", kathy.sprite.name);
		Assert.Equal(Color.red, kathy.color);

		// Another sprite takes the check's second output.
		set.sprite = new Sprite { name = "standing" };
		kathy.color = Color.white;
		list.Interact();
		TestGame.Frames(40);
		Assert.Equal("standing", kathy.sprite.name);
		Assert.Equal(Color.white, kathy.color);

		kathy.gameObject.AddComponent<KathySpeedChange>();
		kathy.gameObject.SendMessage("ActivateHighSpeedMovement");
		// The message handler on KathySpeedChange is expected to set the player's walk speed scale
		// to 20.
		Assert.Equal(20, kathy.GetComponent<Player>().walkSpeedScale);
	}

	[Fact]
	public void SkippingPastAManualSpriteForACharacterWithoutAnimatorGoesOn()
	{
		TestGame.Start();
		SpriteRenderer kathy = Kathy();
		ActionPlayCharAnim play = ScriptableObject.CreateInstance<ActionPlayCharAnim>();
		play.m_RunTimeChar = kathy.GetComponent<Player>();
		play.clip = new AnimationClip { length = 1f };
		ActionPlayCharAnim pose = ScriptableObject.CreateInstance<ActionPlayCharAnim>();
		pose.m_RunTimeChar = new GameObject("Wade").AddComponent<NPC>();
		// This NPC has no SpriteAnim, so only a manual sprite is given; the skip must still pass
		// this action and reach the tint.
		pose.manualSprite = new Sprite { name = "kneeling" };
		ActionList list = List(play, pose, Tint(kathy.gameObject, Color.red));
		list.Interact();
		TestGame.Frames(5);
		list.Skip();
		Assert.Equal(Color.red, kathy.color);
	}

	[Fact]
	public void StopCharAnimEndsTheLoopAndLeavesKathyIdle()
	{
		TestGame.Start();
		new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		SpriteRenderer kathy = Kathy();
		ActionPlayCharAnim loop = ScriptableObject.CreateInstance<ActionPlayCharAnim>();
		loop.m_RunTimeChar = kathy.GetComponent<Player>();
		loop.clip = new AnimationClip { length = 1f, isLooping = true };
		loop.m_bFlipped = true;
		ActionStopCharAnim stop = ScriptableObject.CreateInstance<ActionStopCharAnim>();
		// The stop action finds the character through ConstantID 7 rather than a direct reference.
		kathy.gameObject.AddComponent<ConstantID>().constantID = 7;
		stop.constantID = 7;
		TestGame.Run(loop);
		Assert.True(kathy.GetComponent<SpriteAnim>().IsPlaying(loop.clip));
		Assert.True(kathy.flipX);

		TestGame.Run(stop);
		Assert.False(kathy.GetComponent<SpriteAnim>().IsPlaying());
		Assert.Equal(CharState.Idle, kathy.GetComponent<Player>().charState);
		// Stopping must leave the character idle and facing (0,0,-1), with the flip from the loop
		// cleared.
		Assert.Equal(new Vector3(0f, 0f, -1f), kathy.GetComponent<Player>().lookDirection);
		Assert.False(kathy.flipX);
	}

	[Fact]
	public void WaitsForSpriteOrAnimationEnd()
	{
		TestGame.Start();
		SpriteRenderer door = new GameObject("Door").AddComponent<SpriteRenderer>();
		door.sprite = new Sprite { name = "closed" };
		SpriteAnim doorAnim = door.gameObject.AddComponent<SpriteAnim>();
		ActionPlayAnim creak = ScriptableObject.CreateInstance<ActionPlayAnim>();
		creak.spriteAnimator = doorAnim;
		creak.clip = new AnimationClip { length = 1f, isLooping = true };
		ActionWaitUntilAtSpriteMultiple wait = ScriptableObject.CreateInstance<ActionWaitUntilAtSpriteMultiple>();
		wait.renderObj = door.gameObject;
		wait.lSprites.Add(new Sprite { name = "ajar" });
		wait.lSprites.Add(new Sprite { name = "open" });
		wait.numSockets = 2;
		// The first socket jumps to index 2, the blue tint, which ends the list. The second jumps
		// to index 3, the stop action, followed by the black tint.
		wait.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 2 });
		wait.endings.Add(new ActionEnd { resultAction = ResultAction.Skip, skipAction = 3 });
		ActionStopLoopAnim stop = ScriptableObject.CreateInstance<ActionStopLoopAnim>();
		stop.spriteAnimator = doorAnim;
		List(creak, wait, Tint(door.gameObject, Color.blue), stop, Tint(door.gameObject, Color.black)).Interact();
		TestGame.Frames(10);
		Assert.True(doorAnim.IsPlaying(creak.clip));
		// While the sprite is still "closed", the wait holds the list and the colour stays white.
		Assert.Equal(Color.white, door.color);

		// The "open" sprite matches the second socket, so the loop is stopped and the door ends
		// black rather than blue.
		door.sprite = wait.lSprites[1];
		TestGame.Frames(10);
		Assert.Equal(Color.black, door.color);
		Assert.False(doorAnim.IsPlaying());

		// A clip that ends away from the awaited sprite ends the wait too.
		SpriteRenderer kathy = Kathy();
		kathy.sprite = new Sprite { name = "walking" };
		kathy.GetComponent<SpriteAnim>().Play(new AnimationClip { length = 0.5f });
		ActionWaitUntilAtSprite waitKathy = ScriptableObject.CreateInstance<ActionWaitUntilAtSprite>();
		waitKathy.renderObj = kathy.gameObject;
		waitKathy.lSprites.Add(new Sprite { name = "waving" });
		List(waitKathy, Tint(kathy.gameObject, Color.red)).Interact();
		// The half-second clip is still running at 15 frames. By 45 it has ended away from the
		// awaited sprite, and the list goes on to the red tint.
		TestGame.Frames(15);
		Assert.Equal(Color.white, kathy.color);
		TestGame.Frames(30);
		Assert.Equal(Color.red, kathy.color);
	}
}
