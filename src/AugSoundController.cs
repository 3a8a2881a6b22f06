/*
 * Plays a weapon's shot and a four-clip reload sequence, each clip on its own AudioSource that
 * Awake adds to this object. ClipSound starts the chain. After 0.3 s ForearmSound plays, then 1 s
 * later ClipSound2 plays the magazine-out clip, 1.4 s after that ClipInSound plays, and 1 s later
 * BoltslapSound plays, so the last clip starts 3.7 s after the call. Each link schedules the next
 * by passing its method name as a string to Invoke, so renaming any of these methods also means
 * changing that string. BoltpullSound stands apart from the chain.
 */
using UnityEngine;

public class AugSoundController : MonoBehaviour {

	
	public AudioClip Shoot;
	private AudioSource ShootAudio;
	public AudioClip clipin;
	private AudioSource clipinAudio;
	public AudioClip clipout;
	private AudioSource clipoutAudio;
	public AudioClip forearm;
	private AudioSource forearmAudio;
	public AudioClip boltslap;
	private AudioSource boltslapAudio;
	public AudioClip boltpull;
	private AudioSource boltpullAudio;
	
	private float ShootVolume=1.0f;
	private float clipinVolume=1.0f;
	private float clipoutVolume=1.0f;
	private float forearmVolume=1.0f;
	private float boltslapVolume=1.0f;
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
		
		forearmAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		forearmAudio.loop = false;
		forearmAudio.playOnAwake = false;
		forearmAudio.clip = forearm;
		forearmAudio.volume = forearmVolume;
		
		boltslapAudio=gameObject.AddComponent("AudioSource")as AudioSource;
		boltslapAudio.loop = false;
		boltslapAudio.playOnAwake = false;
		boltslapAudio.clip = boltslap;
		boltslapAudio.volume = boltslapVolume;
	}
	void  Update (){
		

	}
	
	
	public void  ShootSound (){
		if (!GameData.isSound)
			return;
		// Plays the shot when it is idle or more than 0.11 s into the clip, so rapid calls restart
		// it at most about nine times a second.
		if(!ShootAudio.isPlaying||ShootAudio.time>0.11)
		ShootAudio.Play();
}
	/// <summary>
	/// Does not check GameData.isSound itself. The check happens in ForearmSound when the delayed
	/// call fires, so turning sound off during the 0.3 s wait still silences the whole sequence.
	/// </summary>
	public void  ClipSound (){
		Invoke("ForearmSound",0.3f);
	}
	public void  ClipSound2 (){
		if (!GameData.isSound)
			return;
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
		Invoke("BoltslapSound",1);
		}
	}
	public void  ForearmSound (){
		if (!GameData.isSound)
			return;
		// A link schedules its successor only when its own source was idle. If that source is
		// still playing, or sound is off, every later step of that sequence is skipped.
		if(!forearmAudio.isPlaying)
		{
			forearmAudio.Play();
			Invoke("ClipSound2",1);
		}
	}
	public void  BoltslapSound (){
		if (!GameData.isSound)
			return;
		if(!boltslapAudio.isPlaying)
		boltslapAudio.Play();
	}
	public void  BoltpullSound (){
		if (!GameData.isSound)
			return;
		if(!boltpullAudio.isPlaying)
		boltpullAudio.Play();

	}
	
}
