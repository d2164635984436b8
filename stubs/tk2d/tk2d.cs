// Stand-in for the 2D Toolkit sprite plug-in (tk2d): a sprite with a colour and sorting order, and an animator
// with named clips of a set number of frames, looping or once. Frames advance while Time.timeScale > 0.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public int SortingOrder;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public int frames;
	public bool loop;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	private tk2dSpriteAnimationClip current;
	private int frame;
	private bool playing;

	// The host's way to give the animator its clips; the first one is the default clip.
	public tk2dSpriteAnimationClip AddClip(string clipName, int frames, bool loop)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = clipName;
		clip.frames = frames;
		clip.loop = loop;
		clips.Add(clip);
		return clip;
	}

	public bool Playing
	{
		get { return playing; }
	}

	public bool IsPlaying(string clipName)
	{
		return playing && current != null && current.name == clipName;
	}

	public void Play()
	{
		Play(current != null ? current : clips[0]);
	}

	public void Play(string clipName)
	{
		foreach (tk2dSpriteAnimationClip clip in clips)
		{
			if (clip.name == clipName)
			{
				Play(clip);
				return;
			}
		}
		Debug.LogError("tk2dSpriteAnimator: no clip named " + clipName + " on " + name);
	}

	private void Play(tk2dSpriteAnimationClip clip)
	{
		current = clip;
		frame = 0;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	internal override void Tick()
	{
		if (!playing || Time.timeScale <= 0f)
		{
			return;
		}
		frame++;
		if (frame >= current.frames)
		{
			if (current.loop)
			{
				frame = 0;
			}
			else
			{
				playing = false;
				if (AnimationCompleted != null)
				{
					AnimationCompleted(this, current);
				}
			}
		}
	}
}
