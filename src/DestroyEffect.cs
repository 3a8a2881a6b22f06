using UnityEngine;

public class DestroyEffect : MonoBehaviour {
	private float startTime;	
	public float duration;
	
	// Use this for initialization
	void Start () {
		startTime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// Uses game time, so a paused or slowed timeScale delays the destroy.
		if (Time.time-startTime>duration)
		{
			Destroy(gameObject);
		}
	}
}
