/*
 * Hands out copies of snail heads, bodies and shells cloned from one hidden copy of the MenuSnail
 * prefab, which is built on the first request. Each getter checks its index range, calls init,
 * then clones the child found at a fixed path in that copy's hierarchy.
 */
using UnityEngine;

public class ExtractSnailParts : MonoBehaviour {
	
	public GameObject prototype;
	
	private static ExtractSnailParts singletonReference = null;
	
	private void Awake(){
		// Only the first instance is kept; a later one removes this component but leaves its
		// GameObject in place.
		if(singletonReference == null) singletonReference = this;
		else Destroy(this);
	}
	
	public GameObject getHead(int index){
		if(index < 1 || index > 18) return null;
		init();
		GameObject head = Instantiate(prototype.transform.GetChild(25).GetChild(1).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(index).gameObject) as GameObject;
		return head;
	}
	
	public GameObject getBody(int index){
		if(index < 1 || index > 25) return null;
		init();
		// Bodies 1 to 25 are the first 25 root children (index-1); root child 25 is the branch
		// that holds the shells and heads.
		GameObject body = Instantiate(prototype.transform.GetChild(index-1).gameObject) as GameObject;
		return body;
	}
	
	public GameObject getShell(int index){
		if(index < 1 || index > 21) return null;
		init();
		GameObject shell = Instantiate(prototype.transform.GetChild(25).GetChild(1).GetChild(index).gameObject) as GameObject;
		return shell;
	}
	
	public static ExtractSnailParts getInstance(){
		if(singletonReference == null){
			GameObject extractSnailPartsDummy = new GameObject();
			singletonReference = extractSnailPartsDummy.AddComponent<ExtractSnailParts>();
			extractSnailPartsDummy.name = "ExtractSnailPartsDummy";
		}
		return singletonReference;
	}
	
	private void init(){
		if(prototype == null){
			prototype = Instantiate(Resources.Load("Prefabs/MenuSnail")) as GameObject;
			prototype.name = "ExtractSnailPartsProto";
			// Every renderer in the copy is switched off so it stays invisible, and clones of its
			// children start with their renderers off as well.
			Destroy(prototype.GetComponent<SetSnailPartsScript>());
			foreach(Renderer r in prototype.GetComponentsInChildren<Renderer>()){
				r.enabled = false;
			}
		}
	}
}
