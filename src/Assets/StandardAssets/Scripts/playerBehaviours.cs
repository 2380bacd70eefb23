/*
 * Stores the object's position in playerPos each frame, and while Y or H is held, grows or shrinks
 * the object by 0.01 per axis per frame.
 */
using UnityEngine;

[System.Serializable]
public class playerBehaviours :MonoBehaviour {
	public Vector3 playerPos;
	
	public virtual void Start () {
	
	}
	
	public virtual void Update () {
	playerPos = gameObject.transform.position;
	
	if(Input.GetKey(KeyCode.Y)) {
	print("pressed Y");
	transform.localScale += new Vector3 (0.01f, 0.01f, 0.01f);
	}else if (Input.GetKey(KeyCode.H)) {
	print("pressed h");
	transform.localScale -= new Vector3 (0.01f, 0.01f, 0.01f);
	}
	
	
	}
}
