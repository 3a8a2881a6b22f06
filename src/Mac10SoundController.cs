/*
 * Plays a weapon's shot and a three-step reload from AudioSources that Awake adds to this object.
 * ClipSound waits 0.3 s before ClipOutSound plays the magazine-out clip and schedules ClipInSound
 * 1.4 s later, which in turn schedules BoltpullSound 1.1 s after that, so the bolt sound starts
 * 2.8 s after the call. Every step returns early when GameData.isSound is false, and that also
 * stops the rest of the sequence.
 */
using UnityEngine;

public class Mac10SoundController : MonoBehaviour {

	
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
		
		clipinAudio= gameObject.AddComponent("AudioSource")as AudioSource;
		clipinAudio.loop = false;
		clipinAudio.playOnAwake = false;
		clipinAudio.clip = clipin;
		clipinAudio.volume = clipinVolume;
		
		clipoutAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		clipoutAudio.loop = false;
		clipoutAudio.playOnAwake = false;
		clipoutAudio.clip = clipout;
		clipoutAudio.volume = clipoutVolume;
		
		boltpullAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		boltpullAudio.loop = false;
		boltpullAudio.playOnAwake = false;
		boltpullAudio.clip = boltpull;
		boltpullAudio.volume = boltpullVolume;
	}
	void  Update (){}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// A 0.08 s threshold lets a held trigger restart the shot up to about twelve times a
		// second. A call 0.05 s into the clip is ignored.
		if(!ShootAudio.isPlaying||ShootAudio.time>0.08f)
		ShootAudio.Play();
}
	public void  ClipSound (){
		Invoke("ClipOutSound",0.3f);
	}
	public void  ClipOutSound (){
		if (!GameData.isSound)
			return;
			
		// While the magazine-out clip is still playing, this step skips both playing it and
		// scheduling the next step.
		if(!clipoutAudio.isPlaying)
		{
		clipoutAudio.Play();
		Invoke("ClipInSound",1.4f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
			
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
