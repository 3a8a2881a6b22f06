/*
 * Plays one of six clips, three death clips or three movement clips, chosen at random on start.
 * The object then removes itself after 7 seconds.
 */
using UnityEngine;

public class PoliceAnim : MonoBehaviour {
	
	void Start () {
	
		animation.Stop();
		
		int rand = Random.Range(0, 6);
		
		switch( rand ) {
		case 0:
			animation.Play("death1");
			break;
		case 1:
			animation.Play("death2");
			break;
		case 2:
			animation.Play("death3");
			break;
		case 3:
			animation.Play("forward");
			break;
		case 4:
			animation.Play("left");
			break;
		case 5:
			animation.Play("right");
			break;
		default:
			animation.Play("right");
			break;
		}
		
		Invoke("DestroyPolice", 7f);
	}
	
	private void DestroyPolice() {
		Object.Destroy(gameObject);
	}
}
