/*
 * Uses Q to open and close the block menu, freezing time while it is open, and copies the Weight
 * slider value into the placer's mass.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class nextPlacedBlockMenu :MonoBehaviour {
public bool menuEnabled = false;
 public GameObject nextBlockMenu;
 public GameObject placeCubeScript;
 public GameObject pauseScriptReference;
 public GameObject[] allObjects;
 public GameObject otherScript;
 
 
 
 	public virtual void Start () {
 	}

public virtual void Update () {
if(Input.GetKeyDown("q")){
	if(!menuEnabled){
	menuEnabled = true;
	nextBlockMenu.gameObject.SetActive(true);
	Time.timeScale = 0;
	}
	else{
	nextBlockMenu.gameObject.SetActive(false);
	// Closing the menu restores the scale kept by pauseScript rather than 1, so a slowed or
	// sped-up game keeps its speed.
	Time.timeScale = pauseScriptReference.GetComponent<pauseScript>().scale;
	menuEnabled = false;
 	}
 	}
 	}

 public virtual void FixedUpdate () {

 }
 
 public virtual void changeMass(){
    var slide = GameObject.Find("Weight");
    Debug.Log(gameObject.name);
    // Writes the slider value as objectMass on otherScript's sPlaceCube, then echoes it in the
    // WeightText label.
    otherScript.GetComponent<sPlaceCube>().objectMass = slide.GetComponent<Slider>().value;
    var textBox = GameObject.Find("WeightText");
    textBox.GetComponent<Text>().text = "Weight " + slide.GetComponent<Slider>().value; 
 } 
 
}
