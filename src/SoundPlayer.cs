using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour { //use the singleton pattern

	public static SoundPlayer Instance;

	Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();
	SortedList<string, GameObject> loopObjectsList = new SortedList<string, GameObject>(); //dynamic loop sounds list

	public AudioSource oneShotSoundsSource;
	public AudioSource loopSoundSource;

	public AudioSource[] sources;

	float delayedLoopPlay;
	float delayedPlay;
	AudioClip delayedLoopClip;
	AudioClip delayedClip;

	bool canStop;

	void Awake () {
		Instance = this;
		GetAllSounds (); //put all sounds in one dictionary
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Delayed loop playback runs only while canStop is set, so StopDelayedSound also cancels a
		// pending start.
		if (delayedLoopPlay > 0f && canStop) {
			delayedLoopPlay -= Time.deltaTime;
			if(delayedLoopPlay <= 0f){
				delayedLoopPlay = 0f;
				PlayLoopSound(delayedLoopClip);
			}
		}
	}

	//warning! remember to put all sounds to a directory named "_assets/Resources/Sounds"
	void GetAllSounds()
	{
		// Every asset in Resources/Sounds is cast to AudioClip; a non-audio asset there throws.
		Object[] soundClip = Resources.LoadAll ("Sounds");

		if (soundClip.Length > 0) {
			foreach(AudioClip audio in soundClip)
			{
				// Keyed by clip name, so two clips with the same name throw on load.
				sounds.Add(audio.name, audio);
			}
		} else {
			Debug.LogWarning("Can't find sounds in dir _assets/Resources/Sounds_!");
		}
	}

	//play one shoot sound with channel
	//channels == instanced GameObjects 
	//
	//i. e - character use gun - create channel - player hear sound - delete channel
	//

	public void PlaySound(AudioClip clip)
	{
		if (clip) {
			// Only clips found in the Sounds folder by name are played; others log a warning and
			// stay silent.
			if (sounds.ContainsKey(clip.name)) {
				CreateOneShotObject(clip, clip.name);
			} else {
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		} else {
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	//spawn OneShootPREFAB
	void CreateOneShotObject(AudioClip clip, string postfix) //channel creation
	{
		GameObject tempObj = new GameObject();
		tempObj.transform.parent = this.transform;
		AudioSource tempSource = tempObj.AddComponent<AudioSource>();
		tempObj.name = "OneShotObject_"+postfix;
		
		tempSource.PlayOneShot(clip);
		
		// The temporary object lives exactly one clip length, then is destroyed.
		Destroy(tempObj, clip.length); //delete the channel in 'clip.length' sec.
	}

	//play loop sound with possibility of multiple parallel playing 
	//add the postfix to differ between sounds in same time
	//i. e. we need big list of steps async playing sounds - call this function with postfix "List" and use "StopLoopSound("List");" to stop it all!
	//same with different walking sounds with postfix "_rock_1", "_rock_2", "_snow", "_wood_3", especial for async images ("Footstep_wood_1" && "FootStep_rock_1" setted in same time)
	public void PlayLoopSound(AudioClip clip, float delay = 0f, string postfix = "")
	{
		if (clip) {
			if (sounds.ContainsKey(clip.name)) {
				//play with delay - in seconds
				if (delay == 0f) {
					if (postfix == string.Empty) {
						// An already playing main loop is left alone, so a second call does not
						// switch tracks.
						if (!loopSoundSource.isPlaying) {
							loopSoundSource.clip = sounds [clip.name];
							loopSoundSource.loop = true;
							loopSoundSource.Play ();
						}
					} else {
						CreateLoopObject (clip, postfix);
					}
				} else {
					// Only one delayed clip is kept; a later delayed call replaces the earlier
					// one.
					delayedLoopPlay  = delay;
					delayedLoopClip = clip;
					canStop = true;
				}
			} else {
				Debug.LogWarning("Can't find audioclip with name : " + clip.name);
			}
		} else {
			Debug.LogWarning("Audioclip not attached to script");
		}
	}

	void CreateLoopObject(AudioClip clip, string postfix) //channel creation
	{
		GameObject tempObj = new GameObject();
		tempObj.transform.parent = this.transform;
		tempObj.name = "LoopSoundObject_"+postfix;
		
		AudioSource tempSource = tempObj.AddComponent<AudioSource>();
		tempSource.clip = sounds[clip.name];
		tempSource.loop = true;
		tempSource.Play();

		// Reusing a postfix that is still playing throws, since SortedList rejects duplicate keys.
		loopObjectsList.Add (postfix, tempObj);
	}

	/// <summary>
	/// Stops the loop sound.
	/// </summary>
	/// <param name="postfix">Postfix for looping sound</param>
	public void StopLoopSound(string postfix = "")
	{
		// Empty postfix stops the main loop and any pending delayed start; other postfixes stop
		// only their own object.
		if (postfix == string.Empty)
		{
			loopSoundSource.Stop();
			loopSoundSource.loop = false;
			loopSoundSource.clip = null;
			
			StopDelayedSound();
		}
		else if (loopObjectsList.ContainsKey (postfix)) 
		{
			Destroy(loopObjectsList[postfix].gameObject);
			
			loopObjectsList.Remove (postfix);
		}
	}

	void StopDelayedSound(){
		if (canStop) {
			canStop = false;
			delayedLoopPlay = 0f;
			delayedLoopClip = null;
		}
	}

	bool isSoundMuted;

	public void MuteSounds(bool flag){
		// Affects only the sources array, not the temporary one-shot or loop objects.
		foreach (AudioSource s in sources) {
			s.mute = flag;
		}
	}

	public void SetLoopPitch(float value){
		loopSoundSource.pitch = value;
	}

	/// <summary>
	/// Applies to the main loop and to every postfixed loop currently playing.
	/// </summary>
	public void SetLoopVolume(float value){
		loopSoundSource.volume = value;
		
		if (loopObjectsList.Count > 0) {
			foreach (GameObject tempObj in loopObjectsList.Values) {
				tempObj.GetComponent<AudioSource>().volume = value;
			}
		}
	}
}
