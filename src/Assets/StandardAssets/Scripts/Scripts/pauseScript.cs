/*
 * Manages pausing, time scale and physics settings for the whole scene. scale holds the chosen
 * time scale. The Scale Time input or changeTime sets it, and closing the Escape pause menu
 * restores Time.timeScale from it; nextPlacedBlockMenu also reads it. When the scale is below 1,
 * every Placeable rigidbody and the placer's interpolate flag are switched to interpolation, and
 * they are switched back off at 1 or above. The remaining public methods toggle floor friction,
 * destroy all Placeable objects, freeze or unfreeze them, and set gravity from a slider.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class pauseScript :MonoBehaviour {
 public GameObject pauseMenu;
 public bool menuEnabled = false;
 public GameObject quitButton;
 public GameObject mainPlane;
 public bool frictionEnabled = true;
 public PhysicMaterial noFrictionMaterial;
 public GameObject timeMachineText;
 public float scale = 1;
 
 public GameObject[] allObjects;
 
	public virtual void Start () {
	  Debug.Log(mainPlane.gameObject.name);

	}
	
	
 public virtual void Update () {
 
 	var textBox = GameObject.Find("Text 1");
 	// Shows scale rather than Time.timeScale, so while paused the label still shows the speed the
 	// game will return to.
 	textBox.GetComponent<Text>().text = "Time Scale : " + scale;
 	// While Scale Time is held, its axis value is added every frame, so the scale changes
 	// continuously; the Escape check is reached only when Scale Time is not held.
 	if(Input.GetButton ("Scale Time")){
 	Debug.Log("Scale Time Axis : " + Input.GetAxis ("Scale Time"));
 	Time.timeScale += Input.GetAxis ("Scale Time");
 	scale = Time.timeScale;
 	Debug.Log("Time Scale: " + Time.timeScale);
 			
 			
 			if(Time.timeScale<1){ //Check time scale, apply interpolation if less than 1.
 			allObjects = GameObject.FindGameObjectsWithTag("Placeable"); //Loop through all spawning objects and set their interpolation method.
 			var otherScript = GameObject.Find("placeCube");
 			otherScript.GetComponent<sPlaceCube>().interpolate = true;
 			for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate; //Apply interpolation.
 			}else{
 			allObjects = GameObject.FindGameObjectsWithTag("Placeable");
 			var otherScript = GameObject.Find("placeCube");
 			otherScript.GetComponent<sPlaceCube>().interpolate = false;
 			for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
 			}
 			
 			
		}else{
		if(Input.GetKeyDown("escape")){
		 if(!menuEnabled){
		 menuEnabled = true;
		 pauseMenu.gameObject.SetActive(true);
		 // Pausing sets Time.timeScale to 0 but leaves scale untouched, which lets unpausing
		 // return to the chosen speed.
		 Time.timeScale = 0;
		 }
		 else{
		 pauseMenu.gameObject.SetActive(false);
		 Time.timeScale = scale;
		 menuEnabled = false;
 	}
 	}
 	}
 	
 	}

 public virtual void OnGUI () {
 }
 
 public virtual void quitGame () {
  Application.LoadLevel("menu");
 }
 
 public virtual void noFriction () {
 	// Swaps the floor collider's material between noFrictionMaterial and null; with null, the
 	// collider falls back to the default physics material.
 	if(frictionEnabled){
 	frictionEnabled = false;
 	mainPlane.gameObject.GetComponent<MeshCollider>().material = noFrictionMaterial;
 	 Debug.Log(frictionEnabled);
 	}else{
 	frictionEnabled = true;
 	 Debug.Log(frictionEnabled);
 	mainPlane.gameObject.GetComponent<MeshCollider>().material = null;
 	}
 }
  
 	public virtual void changeTime(){
	// float.Parse throws on text that is not a number, such as an empty field, so nothing below
	// runs and scale stays as it was.
	scale = float.Parse(timeMachineText.GetComponent<Text>().text); //Set new time scale.
	Time.timeScale = scale;
 	Debug.Log(Time.timeScale);
	// For example, text of 0.5 halves the game speed and turns interpolation on for existing and
	// future placed objects, while 2 turns it off.
	if(Time.timeScale<1){
 	allObjects = GameObject.FindGameObjectsWithTag("Placeable"); //Loop through all objects to set their interpolation type.
 	var otherScript = GameObject.Find("placeCube"); //Get script for where new objects are placed.

	otherScript.GetComponent<sPlaceCube>().interpolate = true;
 	for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
 	}else{
 	allObjects = GameObject.FindGameObjectsWithTag("Placeable");
 	var otherScript = GameObject.Find("placeCube");
 	otherScript.GetComponent<sPlaceCube>().interpolate = false;
 	for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
 	}
 	}
 	
 	public virtual void destroyAllGameObjects() {
 	allObjects = GameObject.FindGameObjectsWithTag("Placeable");
 	for (var i = 0; i < allObjects.Length; i++) Destroy(allObjects[i]);//Loop through all objects and destroy gameObjects.
 	}

 	public virtual void enablePhysicsForAll() {
 	allObjects = GameObject.FindGameObjectsWithTag("Placeable");
 	// Setting isKinematic to false gives each object back to the physics engine;
 	// disablePhysicsForAll freezes them in place by setting it to true.
 	for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().isKinematic = false;
 	}

 	public virtual void disablePhysicsForAll() {
 	allObjects = GameObject.FindGameObjectsWithTag("Placeable");
 	for (var i = 0; i < allObjects.Length; i++) allObjects[i].GetComponent<Rigidbody>().isKinematic = true;
 	}
 public virtual void changeGravity () {
 	var slide = GameObject.Find("GravitySlider");
 	// The slider gives a positive magnitude, which is negated so gravity points down: a value of
 	// 9.81 gives (0, -9.81, 0).
 	var gravityValue = slide.GetComponent<Slider>().value*-1;
 	Physics.gravity = new Vector3(0.0f,gravityValue,0.0f);
 	} 	
 
}
