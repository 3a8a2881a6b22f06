/*
 * Plays the enemy's animation clips in response to SendMessage calls named after them, and reports
 * when a reload has finished. Reload methods clear bShoot. Update then waits until no clip is
 * playing and broadcasts setGangsterShoot(true) once.
 */
using UnityEngine;

public class GangsterAnim : MonoBehaviour {
    bool bShoot = true;
	void Start () {
		animation.Stop();
		
		// Loop is the default, so only the reload and death clips set to Once can end and let
		// isPlaying turn false.
		animation.wrapMode=WrapMode.Loop;
		animation["idle"].enabled = true;
		
		animation["ref_reload"].wrapMode=WrapMode.Once;
		animation["crouch_reload"].wrapMode=WrapMode.Once;
		animation["runreload"].wrapMode=WrapMode.Once;
		animation["leftdown"].wrapMode=WrapMode.Once;
		animation["rightdown"].wrapMode=WrapMode.Once;
		animation["forwarddown"].wrapMode=WrapMode.Once;
		animation["backdown"].wrapMode=WrapMode.Once;
		animation["death1"].wrapMode=WrapMode.Once;
		animation["death2"].wrapMode=WrapMode.Once;
		animation["death3"].wrapMode=WrapMode.Once;
	}
	
	void Update () {
        // Looping clips never stop, so this fires only after a one-shot reload clip has ended.
        if (!bShoot && !animation.isPlaying)
        {
            bShoot = true;
            BroadcastMessage("setGangsterShoot", true);
        }
	}
	
	void idle(){
		animation.CrossFade("idle");
	}
	
	void run(){
		
		// Run plays at double speed and walk at 1.5, so their cycles stay quicker than the clips'
		// own timing.
		animation["run"].speed=2;
		animation.CrossFade("run");
		
	}
	void walk(){
		animation["walk"].speed=1.5f;
		animation.CrossFade("walk");
	}
	void jump(){
		animation.CrossFade("jump");
	}
	
	void crouch_die(){
		animation.CrossFade("crouch_die");
	}
	
	void crouch_idle(){
		animation.CrossFade("crouch_idle");
	}
	void crouch_reload(){
        bShoot = false;
		animation.CrossFade("crouch_reload");
	}
	void ref_reload(){
        bShoot = false;
		animation.CrossFade("ref_reload");
	}
	void ref_shoot(){
		animation.CrossFade("ref_shoot");
	}
	void crouch_shoot(){
		animation.CrossFade("crouch_shoot");
	}
	
	
	void leftdown(){
		animation.CrossFade("leftdown");
	}
	
	void rightdown(){
		animation.CrossFade("rightdown");
	}
	
	void forwarddown(){
		animation.CrossFade("forwarddown");
	}
	
	void backdown(){
		animation.CrossFade("backdown");
	}
	
	void death1(){
		animation.CrossFade("death1");
	}
	
	void death2(){
		animation.CrossFade("death2");
	}
	
	void death3(){
		animation.CrossFade("death3");
	}
	
	void runshoot(){
		animation.CrossFade("runshoot");
	}
	void walkshoot(){
		animation.CrossFade("walkshoot");
	}
    void runreload() {
        bShoot = false;
        animation.CrossFade("runreload");
    }
}
