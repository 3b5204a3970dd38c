// Stand-in for 2D Toolkit's sprites and sprite animator. Sprites keep their sprite id, colour,
// scale and flip (the art itself is not here: the one shared sprite collection numbers sprite
// names as they are first asked for). The animator plays clips from its library by name at their
// fps, raises AnimationEventTriggered on frames that carry an event and AnimationCompleted when a
// clip that does not loop ends.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	static readonly Dictionary<string, int> collection = new Dictionary<string, int>();

	public Color color { get; set; } = Color.white;
	public Vector3 scale { get; set; } = Vector3.one;
	public int spriteId { get; internal set; }

	// Flipping mirrors the sprite's x scale.
	public bool FlipX
	{
		get { return scale.x < 0; }
		set { scale = new Vector3(Mathf.Abs(scale.x) * (value ? -1 : 1), scale.y, scale.z); }
	}

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!collection.TryGetValue(name, out id))
			collection[name] = id = collection.Count;
		return id;
	}

	public void SetSprite(int newSpriteId) { spriteId = newSpriteId; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSpriteAnimationFrame
{
	public string eventInfo = "";
	internal bool triggerEvent;
}

public class tk2dSpriteAnimationClip
{
	internal enum WrapMode { Loop, Once }

	public string name;
	internal float fps = 30;
	internal WrapMode wrapMode;
	internal tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

// A library of clips, an asset of its own that animators refer to.
internal class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	internal tk2dSpriteAnimation library;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip clip;
	int frame;
	float frameTime;
	bool playing;

	// 0 plays a clip at its own fps; ClipFps set by the game overrides it.
	public static float DefaultFps { get { return 0; } }
	public float ClipFps { get; set; }
	public tk2dSpriteAnimationClip CurrentClip { get { return clip; } }
	public int CurrentFrame { get { return frame; } }

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		if (library != null)
			foreach (tk2dSpriteAnimationClip c in library.clips)
				if (c.name == name)
					return c;
		return null;
	}

	public void Play(string name)
	{
		if (clip == null || clip.name != name || !playing)
			PlayFromFrame(name, 0);
	}

	public void PlayFromFrame(string name, int frame)
	{
		// A blank placeholder of the scene has no library: it plays nothing.
		tk2dSpriteAnimationClip found = GetClipByName(name);
		if (found == null && library != null)
			Debug.Log("Unable to find clip named '" + name + "' in library");
		else if (found != null)
			PlayFromFrame(found, frame);
	}

	public void PlayFromFrame(tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null || clip.frames.Length == 0)
			return;
		this.clip = clip;
		this.frame = frame % clip.frames.Length;
		frameTime = 0;
		playing = true;
	}

	void Update()
	{
		if (!playing)
			return;
		frameTime += Time.deltaTime * (ClipFps > 0 ? ClipFps : clip.fps);
		while (playing && frameTime >= 1)
		{
			frameTime -= 1;
			tk2dSpriteAnimationClip playingClip = clip;
			if (frame + 1 < clip.frames.Length)
				frame++;
			else if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
				frame = 0;
			else
			{
				playing = false;
				if (AnimationCompleted != null)
					AnimationCompleted(this, clip);
				return;
			}
			if (clip.frames[frame].triggerEvent && AnimationEventTriggered != null)
				AnimationEventTriggered(this, clip, frame);
			if (clip != playingClip)
				return;
		}
	}
}
