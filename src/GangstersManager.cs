/*
 * Spawns the level's gangsters when the makeGangsters message is broadcast. It first sets the
 * shared pursuit cap to a value from 3 to 10, then places GameData.gangsterCount gangsters.
 */
using UnityEngine;
using System.Collections;

public class GangstersManager : MonoBehaviour {
	public Transform gangster;
	
	void Start () {
		Messenger.AddListener("makeGangsters",makeGangsters);
	}
	
	void Update () {
	
	}
	
	
	public void makeGangsters(){
		Gangster.FindingOrFightingGCount=Random.Range(Gangster.MinMaxFindingOrFightingGCount[0],Gangster.MinMaxFindingOrFightingGCount[1]);
		
		GameObject[] gangstersPoints = GameObject.FindGameObjectsWithTag ("GangstersPoint");
		
		System.Collections.ArrayList arr=new System.Collections.ArrayList();
		arr.Clear();
		foreach(GameObject t in gangstersPoints){
			arr.Add(t);
		}
		
		
		for(int i=0;i<GameData.gangsterCount;i++){
			int r=Random.Range(0,arr.Count);
			GameObject point=(GameObject)arr[r];
			Instantiate(gangster,point.transform.position,Quaternion.identity);
			// Removing the used point keeps two gangsters from spawning at the same spot.
			arr.Remove(point);
		}
	}
}
