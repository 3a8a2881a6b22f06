/*
 * Plays a gun model's legacy Animation clips in response to messages sent to it, such as draw,
 * reload, shoot1, shootFast and shootEmpty. bShoot is the only state. draw and the plain reload
 * set it false. Update then waits until no clip is playing, and sends setShoot(true) up the
 * hierarchy to the Player, which turns firing back on and completes any pending reload. The m3
 * reload keeps bShoot true through its timed shell inserts and ends with draw, so that draw is
 * what finally re-enables firing.
 */
using UnityEngine;

public class GunAnim : MonoBehaviour {

	private bool bShoot = true;
	
	void Awake () {
	 	animation.Stop();
		animation["idle"].enabled = true;
	}
	
	void Update () {
		// Runs once after a draw or reload clip finishes; resetting bShoot first stops setShoot
		// from being sent again every frame.
		if( !bShoot && !animation.isPlaying ) {
			bShoot = true;
			gameObject.SendMessageUpwards("setShoot", true);
		}
	}
	
	public void idle() {

		animation.CrossFade("idle");
	}
	
	public void reload() {
		bShoot = false;
		// Shotgun path: start_reload, then five inserts at 0.5, 1, 1.5, 2 and 2.5 s, then draw at
		// 3 s, whose end re-enables shooting.
		if( gameObject.name == "m3" ) {
			bShoot = true;
			m3StartReload();
			Invoke("m3Insert", 0.5f);
			Invoke("m3Insert", 1f);
			Invoke("m3Insert", 1.5f);
			Invoke("m3Insert", 2f);
			Invoke("m3Insert", 2.5f);
			Invoke("draw", 3f);
		}
		else
			animation.Play("reload");
	}
	
	public void draw() {
		bShoot = false;
		animation.Play("draw");
		BroadcastMessage("BoltpullSound");
	}
	
	public void shoot1() {
		animation.Stop();
		animation["shoot1"].speed = 1f;
		animation.CrossFade("shoot1");
	}
	
	/// <summary>
	/// The playback speed depends on the object's name: 2.8 for most rifles and SMGs, 1.4 for ak47,
	/// and 1 for m3 and deagle. Any other name plays nothing.
	/// </summary>
	public void shootFast() {
		if( gameObject.name == "m4a1" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "ak47" ) {
			animation["shootfast"].speed = 1.4f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "aug" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "sg552" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "mp5" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "p90" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "m3" ) {
			animation["shootfast"].speed = 1f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "mac10" ) {
			animation["shootfast"].speed = 2.8f;
			animation.Play("shootfast");
		}
		else if( gameObject.name == "deagle" ) {
			animation["shootfast"].speed = 1f;
			animation.Play("shootfast");
		}
	}
	
	public void m3StartReload() {
		animation.Play("start_reload");
	}
	
	public void m3Insert() {
		animation["insert"].speed = 2f;
		animation.Play("insert");
		BroadcastMessage("InsertshellSound");
	}
	
	public void shootEmpty() {
		animation.Stop();
		animation.Play("shoot_empty");
	}
}
