/*
 * Advances Unity AnimationStates by real elapsed time instead of game time, so registered
 * animations keep moving while the game is paused. Three parallel lists hold, at the same index,
 * the state, its remaining play time and an optional end callback; every add and remove touches
 * all three together. Each Update measures the real frame time, moves every animation forward by
 * it and finishes non-looping ones whose remaining time has dropped below zero.
 */
using UnityEngine;
using System.Collections.Generic;


public class PlayAnimationWhenPause : MonoBehaviour {
	
	public delegate void AnimationEndMethod (AnimationState anim);
	private static PlayAnimationWhenPause _instance;
	private List<AnimationState> animList = new List<AnimationState> ();
	private List<float> animTimeFlagList = new List<float> ();
	private List<AnimationEndMethod> animEndDelegateList = new List<AnimationEndMethod> ();
	private float lastRealTime;
	
	public static PlayAnimationWhenPause instance {
		get{ 
			if (_instance == null) {
				Debug.LogError ("PlayAnimationWhenPause instance is null, please assgin it to a gameobject");
			}
			return _instance;
		}
	}
	
	void Awake ()
	{
		lastRealTime = Time.realtimeSinceStartup;
		if (_instance != null) {
			Debug.LogError ("PlayAnimationWhenPause should be singleton");
		} else {
			_instance = this;
		}
	}
	
	private bool isContinuousAnim (AnimationState anim)
	{
		return anim.wrapMode == WrapMode.Loop || anim.wrapMode == WrapMode.PingPong;
	}
	
	public void playAnimation (AnimationState anim)
	{
		if (playAnimImp (anim)) {
			// Remaining time counts from the current position. Example: a 2 s clip started at time
			// 0.5 counts down from 1.5 s.
			animTimeFlagList.Add (anim.length - anim.time);
			animEndDelegateList.Add (null);
		}
	}
	
	public void playAnimation (AnimationState anim, AnimationEndMethod method)
	{
		if (playAnimImp (anim)) {
			animTimeFlagList.Add (anim.length - anim.time);
			animEndDelegateList.Add (method);
		}
	}
	
	private bool playAnimImp (AnimationState anim)
	{
		// An animation already in the list is refused. The callers then add no list entries, which
		// keeps the three lists aligned.
		if (animList.Contains (anim)) {
			return false;
		} else {
			anim.enabled = true;
			anim.weight = 1;
			animList.Add (anim);
			return true;
		}
	}
	
	private void onAnimEnd (AnimationState anim, AnimationEndMethod endMethod)
	{
		anim.time = 0;
		anim.enabled = false;
		anim.weight = 0;
		if (endMethod != null) {
			endMethod (anim);		
		}
	}
	
	public void stopAnimation (AnimationState anim)
	{
		for (int i=0; i<animList.Count; i++) {
			if (animList [i] == anim) {
				onAnimEnd (animList [i], animEndDelegateList [i]);
				animList.RemoveAt (i);
				animEndDelegateList.RemoveAt (i);
				animTimeFlagList.RemoveAt (i);
				break;
			}
		}
	}
	
	void Update ()
	{
		float frameTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
		// Iterates backwards so that RemoveAt does not shift entries still to be visited. A
		// non-looping animation ends in the first frame after its countdown goes below zero. Loop
		// and PingPong animations run until stopAnimation is called.
		for (int i=animList.Count-1; i>=0; i--) {
			if (animTimeFlagList [i] < 0 && !isContinuousAnim (animList [i])) {
				onAnimEnd (animList [i], animEndDelegateList [i]);
				animList.RemoveAt (i);
				animEndDelegateList.RemoveAt (i);
				animTimeFlagList.RemoveAt (i);
			} else {
				AnimationState anim = animList [i];
				anim.time += frameTime;
				animTimeFlagList [i] -= frameTime;
			}
		}
	}
	
	void OnDestroy ()
	{
		if (_instance == this) {
			_instance = null;
		}
	}
}
