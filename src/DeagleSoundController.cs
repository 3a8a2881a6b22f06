/*
 * Plays a weapon's shot and a three-step reload from AudioSources that Awake adds to its own
 * object. ClipSound waits 0.3 s before ClipOutSound plays the magazine-out clip. ClipInSound
 * follows 0.2 s later and BoltpullSound 0.8 s after that, so the last clip starts 1.3 s after the
 * call. Each step checks GameData.isSound and returns before scheduling the next step when sound
 * is off.
 */
using UnityEngine;

public class DeagleSoundController : MonoBehaviour {

	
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
	void  Update (){
		

	}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// The retrigger gap comes from Player.ShootingInterval instead of a fixed constant, so the
		// shot restarts once playback has run past one firing interval.
		if(!ShootAudio.isPlaying||ShootAudio.time>Player.ShootingInterval)
		ShootAudio.Play();
}
	public void  ClipSound (){
		Invoke("ClipOutSound",0.3f);
	}
	public void  ClipOutSound (){
			
		if (!GameData.isSound)
			return;
		// If the magazine-out clip is still playing, this call neither plays it nor schedules
		// ClipInSound, which ends that sequence here.
		if(!clipoutAudio.isPlaying)
		{
		clipoutAudio.Play();
		Invoke("ClipInSound",0.2f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
		if(!clipinAudio.isPlaying)
		{
		clipinAudio.Play();
		Invoke("BoltpullSound",0.8f);
		}
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
