// Plain stand-in for the PowerTools sprite animation library, with the game's patched members: SpriteAnim (clip time advances each frame; nothing drawn).
using UnityEngine;

namespace PowerTools
{
	[RequireComponent(typeof(Animator))]
	public class SpriteAnim : MonoBehaviour
	{
		AnimationClip clip;
		float time, speed = 1f;
		bool playing;

		public float NormalizedTime { get { return clip == null || clip.length <= 0f ? 0f : time / clip.length; } }
		public bool IsPlaying(AnimationClip clip = null) { return playing && (clip == null || clip == this.clip); }

		public void Play(AnimationClip clip, float speed = 1f)
		{
			this.clip = clip;
			this.speed = speed;
			time = 0f;
			playing = clip != null;
		}

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void Deactivate()
		{
			Stop();
			clip = null;
		}

		public void SetManualSprite(Sprite sprite)
		{
			Deactivate();
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) r.sprite = sprite;
		}

		public AnimationClip GetCurrentAnimation() { return clip; }
		public void SetSpeed(float speed) { this.speed = speed; }
		public void SetTime(float time) { this.time = time; }
		public void SetNormalizedTime(float normalizedTime) { if (clip != null) time = normalizedTime * clip.length; }
		public void SetFrame(int frame) { if (clip != null) time = frame / clip.frameRate; }

		/// <summary>
		/// This stub advances only a time counter, while PowerTools plays the clip through the
		/// Animator, which changes the sprite.
		/// </summary>
		void Update()
		{
			Animator animator = GetComponent<Animator>();
			if (!playing || (animator != null && !animator.enabled)) return;
			time += Time.deltaTime * speed;
			if (time < clip.length) return;
			if (clip.isLooping && clip.length > 0f) time %= clip.length;
			else
			{
				time = clip.length;
				playing = false;
			}
		}
	}
}
