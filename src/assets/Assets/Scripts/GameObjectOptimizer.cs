/*
 * Every timerOriginal seconds, enables the DropAble-tagged objects that lie within a z window
 * around myCamera and disables the rest.
 */
using UnityEngine;

public class GameObjectOptimizer : MonoBehaviour 
{
	
	private GameObject[] activeGameobjects;
	public Camera myCamera;
	private float timer = 5.0f;
	public float timerOriginal = 5.0f;
	void Start () 
	{
		// The list is taken once, at Start, and holds only the objects active at that moment.
		// Objects tagged later are never managed.
		this.activeGameobjects = GameObject.FindGameObjectsWithTag("DropAble");
		this.timer = timerOriginal;
	}
	
	void Update () 
	{
		this.timer -= Time.deltaTime;
		if(this.timer <= 0)
		{
			this.timer = this.timerOriginal;
			clearUnusedGameObjectsAdvanced();	
		}
	}
	
	private void clearUnusedGameObjects()
	{
		foreach(GameObject tmp in this.activeGameobjects)
		{
			if(tmp.transform.position.z < this.myCamera.transform.position.z){
				tmp.active = false;	
			}
			else
			{
				tmp.active = true;	
			}
				
		}
		print("done");
	}
	
	private void clearUnusedGameObjectsAdvanced()
	{
		foreach(GameObject tmp in this.activeGameobjects)
		{
			// An object stays active only when camera z - 50 < z < camera z + 100. With the camera
			// at 200, objects between 150 and 300 stay on.
			if(tmp.transform.position.z < this.myCamera.transform.position.z + 100)
			{
				if(tmp.transform.position.z > this.myCamera.transform.position.z - 50)
				{
					tmp.active = true;
					continue;	
				}
			}
			tmp.active = false;	
		}
	}
	private void clearUnusedGameObjectsRealyAdvanced()
	{
		foreach(GameObject tmp in this.activeGameobjects)
		{
			if(tmp.transform.position.z < this.myCamera.transform.position.z + 100)
			{
				if(tmp.transform.position.z > this.myCamera.transform.position.z - 10)
				{
					tmp.active = true;
					continue;	
				}
			}
			tmp.active = false;	
		}
	}
}
