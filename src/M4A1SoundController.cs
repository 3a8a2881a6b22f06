/*
 * Plays a weapon's shot and reload sounds from AudioSources that Awake adds to this object.
 * ClipSound waits 0.5 s before ClipOutSound plays the magazine-out clip. ClipInSound follows 1.3 s
 * later and DestorySound 1.2 s after that, 3.0 s in total. DestorySound plays the clip stored in
 * boltpull, while BoltpullSound plays the clip stored in destroy and then schedules DestorySound
 * twice.
 */
using UnityEngine;

public class M4A1SoundController : MonoBehaviour {

	
	public AudioClip Shoot;
	private AudioSource ShootAudio;
	public AudioClip clipin;
	private AudioSource clipinAudio;
	public AudioClip clipout;
	private AudioSource clipoutAudio;
	public AudioClip boltpull;
	private AudioSource boltpullAudio;
	public AudioClip destroy;
	private AudioSource destroyAudio;
	
	private float ShootVolume=1.0f;
	private float clipinVolume=1.0f;
	private float clipoutVolume=1.0f;
	private float boltpullVolume=1.0f;
	private float destroyVolume=1.0f;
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
		
		destroyAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		destroyAudio.loop = false;
		destroyAudio.playOnAwake = false;
		destroyAudio.clip = destroy;
		destroyAudio.volume = destroyVolume;
	}
	void  Update (){}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// Retriggers the shot when it is idle or more than 0.11 s into the clip.
		if(!ShootAudio.isPlaying||ShootAudio.time>0.11)
		ShootAudio.Play();
}
	public void  ClipSound (){
		Invoke("ClipOutSound",0.5f);
	}
	public void  ClipOutSound (){
		if (!GameData.isSound)
			return;
		if(!clipoutAudio.isPlaying)
		{
		clipoutAudio.Play();
		Invoke("ClipInSound",1.3f);
		}
	}
	public void  ClipInSound (){
		if (!GameData.isSound)
			return;
		if(!clipinAudio.isPlaying)
		{
		clipinAudio.Play();
		Invoke("DestorySound",1.2f);
		}
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		// This check is on destroyAudio. The follow-up calls at 0.4 s and 0.6 s both use
		// boltpullAudio, and the second one plays only if the clip started by the first has
		// already ended, because DestorySound skips a source that is still playing.
		if(!destroyAudio.isPlaying)
		{
		destroyAudio.Play();
		Invoke("DestorySound",0.4f);
		Invoke("DestorySound",0.6f);
		}
	}
	public void  DestorySound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
