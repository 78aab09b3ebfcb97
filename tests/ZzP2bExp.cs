using AC;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ZzP2bExp
{
	readonly ITestOutputHelper o; public ZzP2bExp(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Exp()
	{
		TestGame.Start();
		Sound music = new GameObject("Music", typeof(AudioSource)).AddComponent<Sound>();
		music.soundType = SoundType.Music;
		AudioClip theme = new AudioClip { name = "Theme" };
		ActionSoundExt a = ScriptableObject.CreateInstance<ActionSoundExt>(); a.runtimeSound = music; a.audioClip = theme; a.volume = 0.4f; a.loop = true;
		ActionList list = new GameObject("L").AddComponent<ActionList>(); list.actions.Add(a); list.actions.Add(TestGame.FlagList((ePuzzleFlag)40).actions[0]);
		list.Interact(); TestGame.Frames(10);
		o.WriteLine($"vol {music.audioSource.volume} rel {music.relativeVolume} running {list.IsRunning()} flag {PuzzleFlags.IsSolved(40)} playing {music.IsPlaying()}");
		ActionSoundExt f = ScriptableObject.CreateInstance<ActionSoundExt>(); f.runtimeSound = music; f.soundAction = SoundAction.FadeOut; f.fadeTime = 0.5f; f.willWait = true;
		ActionList l2 = new GameObject("L2").AddComponent<ActionList>(); l2.actions.Add(f); l2.Interact(); TestGame.Frames(10);
		o.WriteLine($"vol {music.audioSource.volume} rel {music.relativeVolume} running {l2.IsRunning()} playing {music.IsPlaying()}");
		TestGame.Frames(40);
		o.WriteLine($"vol {music.audioSource.volume} rel {music.relativeVolume} running {l2.IsRunning()} playing {music.IsPlaying()} l1 {list.IsRunning()}");
	}
}
