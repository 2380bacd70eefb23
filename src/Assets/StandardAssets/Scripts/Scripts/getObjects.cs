/*
 * Each frame, counts the objects tagged Placeable and writes the count into this object's UI Text,
 * such as "12 Objects".
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class getObjects :MonoBehaviour {
public GameObject[] totalNumberOfObjects;

	public virtual void Start () {

 	}

public virtual void Update () {
	totalNumberOfObjects = GameObject.FindGameObjectsWithTag("Placeable");
	GetComponent<Text>().text = totalNumberOfObjects.Length + " Objects";
	
 
 	}
 	
}
