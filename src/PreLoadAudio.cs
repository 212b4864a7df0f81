/*
 * Loads a list of audio clips from Resources once per run. Each clip goes into a static array and
 * onto an AudioSource on a child object of a persistent loader. Only the first instance loads; a
 * later instance destroys itself while the first is alive. Once the loader has been destroyed,
 * hasPreloadOver stops any new loader from loading again.
 */
using UnityEngine;
using System.Collections;

public class PreLoadAudio : MonoBehaviour {
	
	public string[] audioNames;
	private static AudioClip[] audioClips;
	private static bool hasPreloadOver = false;
	private static PreLoadAudio instance;
	private static bool isInit = false;
	
	/// <summary>
	/// The array is sized from the first loader's name list only; later loaders reuse it.
	/// </summary>
	private static void init( PreLoadAudio preLoadAudio){
		if(!isInit){
			isInit = true;
			audioClips = new AudioClip[preLoadAudio.audioNames.Length];
		}
	}
	
	void Start () {
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			PreLoadAudio.init(this);
			if (!hasPreloadOver) {
				StartCoroutine (loadAudio ());
			}
			DontDestroyOnLoad (gameObject);
		}
	}
	
	private IEnumerator loadAudio(){
		for (int i=0; i<audioNames.Length; i++) 
		{
			AudioClip audioClip = Resources.Load(audioNames[i]) as AudioClip;
			if (audioClip != null) 
			{
				audioClips[i] = audioClip;
				Debug.Log ("load new audio:"+audioClip.name+" at time:"+Time.realtimeSinceStartup);
				GameObject audioGameObject = new GameObject(audioClip.name);
				audioGameObject.transform.parent = transform;
				AudioSource audioSource = audioGameObject.AddComponent<AudioSource>();
				audioSource.clip = audioClip;
				
			}
			else
			{
				Debug.LogWarning("null audio:" + audioNames[i]);
			}
		}
		// Every clip is loaded synchronously in a single frame; the coroutine yields only once, at
		// the end.
		yield return 0;
	}
	
	void Update () {
	}
	
	void OnDestroy(){
		hasPreloadOver = true;
	}
}
