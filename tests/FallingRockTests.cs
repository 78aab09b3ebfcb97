/*
 * Tests FallingRock and BollardSpawner by stepping frames and reading positions, components and
 * enabled flags. Rock builds each rock inactive with every field it reads, then activates it while
 * the component stays disabled until TurnOn. Both the player and the escalator are placed on the
 * FallingRockTarget layer. One test covers a rock hitting the player, and a second rock passing
 * through the player during a cutscene and landing on the escalator.
 */
using System.Collections.Generic;
using AC;
using PowerTools;
using UnityEngine;
using Xunit;

public class FallingRockTests
{
	/// <summary>
	/// NameToLayer returns -1 when no layer has that name.
	/// </summary>
	static int TargetLayer => LayerMask.NameToLayer("FallingRockTarget");

	static FallingRock Rock(Cutscene onPlayer, PolygonCollider2D escalator)
	{
		GameObject ob = new GameObject("Rock");
		// The object stays inactive while components are added, so FallingRock's Awake cannot run
		// before its fields are set.
		ob.SetActive(false);
		ob.AddComponent<SpriteRenderer>();
		ob.AddComponent<SpriteFader>();
		ob.AddComponent<SpriteAnim>();
		FallingRock rock = ob.AddComponent<FallingRock>();
		rock.CircleCollider = ob.AddComponent<CircleCollider2D>();
		rock.Moveable = ob.AddComponent<Moveable>();
		rock.lSprites = new[] { new Sprite { name = "rock" } };
		// Each sprite has a matching radius, and the test expects TurnOn to apply this 0.3 to the
		// circle collider.
		rock.lCollisionRadii = new[] { 0.3f };
		rock.lAnimClips = new[] { new AnimationClip { name = "crumble", length = 1f } };
		rock.lImpactAudioClips = new[] { new AudioClip() };
		rock.objImpact = new GameObject("Impact");
		rock.objImpact.AddComponent<SpriteAnim>();
		rock.objImpact.AddComponent<Sound>();
		rock.playerImpactAnim = new AnimationClip { name = "onPlayer", length = 1f };
		rock.escImpactAnim = new AnimationClip { name = "onEscalator", length = 1f };
		rock.OnPlayerImpact = onPlayer;
		rock.escalatorCollider = escalator;
		// The rock stays disabled, so it does nothing until TurnOn, which the test shows enables
		// it.
		rock.enabled = false;
		ob.SetActive(true);
		return rock;
	}

	[Fact]
	public void RockHitsThePlayerOrTheEscalator()
	{
		TestGame.Start();
		GameObject kathy = new GameObject("Kathy");
		kathy.AddComponent<Player>();
		kathy.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
		kathy.layer = TargetLayer;
		PolygonCollider2D escalator = new GameObject("Escalator").AddComponent<PolygonCollider2D>();
		escalator.points = new[] { new Vector2(10, -1), new Vector2(12, -1), new Vector2(12, 1), new Vector2(10, 1) };
		escalator.gameObject.layer = TargetLayer;
		// The player's cutscene is handed the rock that hit her.
		Cutscene hurt = new GameObject("Hurt").AddComponent<Cutscene>();
		// Parameter ID 0 is the one that mark.parameterID points at. The assertions expect the
		// rock to fill it with its own GameObject.
		hurt.parameters.Add(new ActionParameter { ID = 0 });
		ActionSetSprite mark = ScriptableObject.CreateInstance<ActionSetSprite>();
		mark.parameterID = 0;
		mark.sprite = new Sprite { name = "hit" };
		hurt.actions.Add(mark);

		FallingRock rock = Rock(hurt, escalator);
		// TurnOn is sent by SendMessage, as a cutscene would send it. It enables the rock, sets
		// the collider radius to 0.3 and starts the rock at y 6.5.
		rock.gameObject.SendMessage("TurnOn");
		Assert.True(rock.enabled);
		Assert.Equal(6.5f, rock.transform.position.y);
		Assert.Equal(0.3f, rock.CircleCollider.radius);
		// Six frames high above the targets hit nothing, so the rock is still enabled and no
		// impact object is active.
		TestGame.Frames(6);
		Assert.True(rock.enabled);
		Assert.False(rock.objImpact.activeSelf);

		// y 0.5 at x 0 lies inside the player's 1 by 2 capsule at the origin.
		rock.transform.position = new Vector3(0, 0.5f, 0);
		TestGame.Frames(6);
		Assert.False(rock.enabled);
		Assert.Equal(Quaternion.identity, rock.transform.rotation);
		Assert.True(rock.objImpact.GetComponent<SpriteAnim>().IsPlaying(rock.playerImpactAnim));
		Assert.Equal("crumble", rock.GetComponent<SpriteAnim>().GetCurrentAnimation().name);
		// The hurt cutscene received the rock as its parameter, and its ActionSetSprite changed
		// the rock's sprite to "hit".
		Assert.Same(rock.gameObject, hurt.parameters[0].gameObject);
		Assert.Equal("hit", rock.GetComponent<SpriteRenderer>().sprite.name);

		// During a cutscene a rock passes through the player, and lands on the escalator.
		FallingRock second = Rock(hurt, escalator);
		second.TurnOn();
		// While a cutscene runs, the rock overlaps the player and stays enabled.
		KickStarter.stateHandler.StartCutscene();
		second.transform.position = new Vector3(0, 0.5f, 0);
		TestGame.Frames(6);
		Assert.True(second.enabled);
		// x 11 lies inside the escalator square, which spans 10 to 12. The rock lands with the
		// escalator animation and keeps its "rock" sprite, because the player cutscene never ran.
		second.transform.position = new Vector3(11, 0, 0);
		TestGame.Frames(6);
		Assert.False(second.enabled);
		Assert.True(second.objImpact.GetComponent<SpriteAnim>().IsPlaying(second.escImpactAnim));
		Assert.Equal("rock", second.GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void BollardsAreLitByWeatherAndScroll()
	{
		TestGame.Start();
		// With Evening weather, each post's light is expected to take the spawner's evening
		// colour.
		GlobalVariables.SetIntegerValue((int)GlobalVar.g_Weather, (int)Weather.Evening);
		GameObject road = new GameObject("Bollards");
		road.SetActive(false);
		List<Transform> posts = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			Transform post = new GameObject("Post").AddComponent<SpriteRenderer>().transform;
			post.SetParent(road.transform);
			new GameObject("Light").AddComponent<SpriteRenderer>().transform.SetParent(post);
			posts.Add(post);
		}
		BollardSpawner spawner = road.AddComponent<BollardSpawner>();
		// After two frames the rounded x positions read 4, 0, 2. The first post has wrapped behind
		// the last one and the other two have moved left.
		spawner.limit = -2;
		spawner.spriteSpeed = -60;
		spawner.evening = Color.red;
		road.SetActive(true);
		Assert.Equal(Color.red, posts[2].GetChild(0).GetComponent<SpriteRenderer>().color);
		Assert.Equal(new[] { 0f, 2f, 4f }, posts.ConvertAll(p => p.localPosition.x));

		TestGame.Frames(2);
		Assert.Equal(new[] { 4f, 0f, 2f }, posts.ConvertAll(p => Mathf.Round(p.localPosition.x)));
		Assert.Equal(-0.6f, posts[2].GetChild(0).localPosition.x, 3);
	}
}
