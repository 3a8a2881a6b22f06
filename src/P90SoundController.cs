/*
 * Plays a weapon's shot and a three-step reload from AudioSources that Awake adds to this object.
 * ClipSound waits 0.3 s before ClipOutSound plays the magazine-out clip. ClipInSound follows 2 s
 * later and BoltpullSound 1.2 s after that, so the bolt sound starts 3.5 s after the call. Each
 * step returns before scheduling the next step when GameData.isSound is false.
 */
using UnityEngine;

public class P90SoundController : MonoBehaviour {

	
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
		// A 0.065 s threshold allows up to about fifteen restarts of the shot per second. A call
		// 0.05 s into the clip is ignored, and one at 0.07 s restarts it.
		if(!ShootAudio.isPlaying||ShootAudio.time>0.065f)
		ShootAudio.Play();
}
	public void  ClipSound (){
		Invoke("ClipOutSound",0.3f);
	}
	public void  ClipOutSound (){
		if (!GameData.isSound)
			return;
		// If this clip is still playing, the call ends without scheduling ClipInSound, so the rest
		// of that reload sequence is skipped.
		if(!clipoutAudio.isPlaying)
		{
		clipoutAudio.Play();
		Invoke("ClipInSound",2f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
		if(!clipinAudio.isPlaying)
		{
		clipinAudio.Play();
		Invoke("BoltpullSound",1.2f);
		}
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
