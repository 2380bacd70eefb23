/*
 * Plays the attached AudioSource at a random pitch while this object stays in contact with
 * something, unless it is already playing or the relative speed is below 2.
 */
using UnityEngine;

[System.Serializable]
public class collisionSound :MonoBehaviour {
public float volume = 20;
	public virtual void Start () {
 	}


	public virtual void Update () {
 	}
 	
 	public virtual void OnCollisionStay(Collision col) {
	       if(!GetComponent<AudioSource>().isPlaying){
	       
   if(col.relativeVelocity.magnitude < 2)
      return;
 	   GetComponent<AudioSource>().pitch = Random.Range(.1f,1.5f);
       GetComponent<AudioSource>().Play();
       }
    }  
 
 
}
