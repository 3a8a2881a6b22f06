/*
 * Attaches four AudioSources to a weapon object in Awake and plays its shot and reload clips when
 * asked. A reload starts with ClipSound and runs as a timed chain: the magazine-out clip plays
 * after 0.3 s, the magazine-in clip 1.4 s later and the bolt pull 1.1 s after that, 2.8 s from the
 * call. The GameData.isSound flag is checked at every step, so turning sound off mid-reload drops
 * the remaining clips.
 */
using UnityEngine;

public class Mp5SoundController : MonoBehaviour {

	
	public AudioClip Shoot;
	private AudioSource ShootAudio;
	public AudioClip clipin;
	private AudioSource clipinAudio;
	public AudioClip clipout;
	private AudioSource clipoutAudio;
	public AudioClip boltpull;
	private AudioSource boltpullAudio;
	
	private float ShootVolume=1.0f;
	private float clipinVolume=1.0f;
	private float clipoutVolume=1.0f;
	private float boltpullVolume=1.0f;
	
	void  Awake (){
		ShootAudio = gameObject.AddComponent("AudioSource")as AudioSource;
		ShootAudio.loop = false;
		ShootAudio.playOnAwake = false;
		ShootAudio.clip = Shoot;
		ShootAudio.volume = ShootVolume;

        clipinAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        clipinAudio.loop = false;
        clipinAudio.playOnAwake = false;
        clipinAudio.clip = clipin;
        clipinAudio.volume = clipinVolume;

        clipoutAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        clipoutAudio.loop = false;
        clipoutAudio.playOnAwake = false;
        clipoutAudio.clip = clipout;
        clipoutAudio.volume = clipoutVolume;

        boltpullAudio = gameObject.AddComponent("AudioSource") as AudioSource;
        boltpullAudio.loop = false;
        boltpullAudio.playOnAwake = false;
        boltpullAudio.clip = boltpull;
        boltpullAudio.volume = boltpullVolume;
	}
	void  Update (){}
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// The shot restarts only when it is idle or more than 0.08 s into playback. At 0.05 s a
		// call does nothing, and at 0.09 s it restarts the clip.
		if(!ShootAudio.isPlaying||ShootAudio.time>0.08f)
		ShootAudio.Play();
}
	public void  ClipSound (){
		Invoke("ClipOutSound",0.3f);
	}
	public void  ClipOutSound (){
		if (!GameData.isSound)
			return;
		// Skips both playing and scheduling while this clip is still sounding, so a second
		// ClipSound during that time does not queue a duplicate sequence.
		if(!clipoutAudio.isPlaying)
		{
		clipoutAudio.Play();
		Invoke("ClipInSound",1.4f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
		// BoltpullSound is reached only through this delayed call, unless other code calls it
		// directly.
		if(!clipinAudio.isPlaying)
		{
		clipinAudio.Play();
		Invoke("BoltpullSound",1.1f);
		}
	}
	
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
