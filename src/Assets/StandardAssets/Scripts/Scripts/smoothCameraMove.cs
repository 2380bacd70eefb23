/*
 * Animates a menu camera and handles menu selection with the mouse. The camera always looks at
 * lookAt and eases toward leftAnchor or rightAnchor, switching target every 6 seconds. A ray from
 * the mouse picks cubes: a MenuItem or singlePlayerCube turns red, plays cubeSound on the first
 * hovered frame, and loads main or singleplayer on click. Jump pushes every Placeable upward.
 */
using UnityEngine;

[System.Serializable]
public class smoothCameraMove : MonoBehaviour {
   public GameObject leftAnchor;
  public GameObject rightAnchor;
  public GameObject lookAt;
  public float speedAdjust = 1;
 public bool lerpTrue = true;
 public GameObject hitObject;
 public GameObject cubeSound;
 public int once;
 public int twice;
 public GameObject singlePlayerText;
 
 	public virtual void Start () {
	   // Runs first after 6 seconds, then every 6 seconds, each time flipping lerpTrue.
	   InvokeRepeating("ifLerpTrue",6,6);
 	}
 public virtual void ifLerpTrue(){ 
   if(lerpTrue){
     Debug.Log("Setting to false");
    lerpTrue = false;
   }else{ 
    lerpTrue = true;
     Debug.Log("Setting to true");
   }
 }

  public virtual void Update () {
   if(Input.GetButtonDown("Jump")){
     var objects = GameObject.FindGameObjectsWithTag("Placeable");
      for (int i =0, n = objects.Length; i < n; i++) {
      objects[i].gameObject.GetComponent<Rigidbody>().AddForce(objects[i].gameObject.transform.up * 600);
      }
}
   transform.LookAt(lookAt.transform.position);
  
   // Lerping by deltaTime times speedAdjust covers a fixed share of the remaining distance each
   // frame, so the camera slows as it nears the anchor; at 60 fps with speedAdjust 1, that share
   // is about 1.7%.
   if(lerpTrue)
   gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, leftAnchor.transform.position , Time.deltaTime * speedAdjust);
   else
   gameObject.transform.position = Vector3.Lerp (gameObject.transform.position, rightAnchor.transform.position , Time.deltaTime * speedAdjust);
  
  
  var hit = new RaycastHit();
  var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
  // Rays reach at most 100 units.
  if (Physics.Raycast(ray, out hit,100)) {
  if(hit.collider.gameObject.tag=="MenuItem"){
  hitObject = hit.collider.gameObject;
  hitObject.GetComponent<Renderer>().material.color = Color.red;
  // once counts frames of continuous hover; the sound plays only on the frame it reaches 1, and
  // once returns to 0 when the ray leaves.
  once+=1;
  
  if(Input.GetButtonDown("Fire1")){
    Application.LoadLevel("main");
  }
  
  if(once==1){
  Debug.Log(once);
  cubeSound.GetComponent<AudioSource>().Play();  
  }
  
  
  }else{
   hitObject.GetComponent<Renderer>().material.color = Color.white; 
   once=0;
  }
  if(hit.collider.gameObject.name=="singlePlayerCube"){
    singlePlayerText.gameObject.SetActive(true);
  hitObject= hit.collider.gameObject;
  hitObject.GetComponent<Renderer>().material.color = Color.red;
  twice+=1;
  
  if(Input.GetButtonDown("Fire1")){
    Application.LoadLevel("singleplayer");
  }
  
  if(twice==1){
  Debug.Log(once);
  cubeSound.GetComponent<AudioSource>().Play();  
  }
  
  
  }else{
    singlePlayerText.gameObject.SetActive(false);
   twice=0;
  }
  }else{
   hitObject.GetComponent<Renderer>().material.color = Color.white;
   singlePlayerText.gameObject.SetActive(false);
  once=0; 
  twice=0;
  }
  
  }
}
