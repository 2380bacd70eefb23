/*
 * Controls the translucent placement ghost that the local player aims. Keys 1 to 3 choose cube,
 * sphere or cylinder as cubePrefab and swap the ghost's mesh. E, or F while held,
 * network-instantiates cubePrefab at the ghost's position, rotation and scale with a random color.
 * Q toggles sticky mode, in which an E placement is jointed and parented to the last Placeable the
 * ghost's trigger touched. T and G resize the ghost, the scroll wheel moves it, and Left Control
 * zooms the main camera.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class placeCube :MonoBehaviour {
    public GameObject playerObject;
    public GameObject cube;
    public GameObject sphere;
    public GameObject cylinder;

    public Mesh cubeMesh;
    public Mesh sphereMesh;
    public Mesh cylinderMesh;
    
    public GameObject firstPersonCamera;
    public GameObject cubePrefab;
    public GameObject statusText;
    public float scaleRate = 0.01f;
    public bool hideCursor = true;
    public AudioClip placeSound;
    public GameObject[] numObjects;
    public GameObject numObjectsText;
    public GameObject stickyModeText;
    private bool stickyMode = false;
    
    public GameObject collidedObject;
    
    public GameObject create;
    
	public virtual void Start () {
	
	// Finds the UI labels by name at start, replacing any values set in the inspector.
	statusText = GameObject.Find("objectToPlace");
	stickyModeText = GameObject.Find("sticky");
	// Make the game object semi-translucent:
    Color tempColor = gameObject.GetComponent<Renderer>().material.color;
   tempColor.a = 0.5f;
   gameObject.GetComponent<Renderer>().material.color = tempColor;
   
   // Caches the prefabs' shared meshes, so switching shape only has to reassign the ghost's mesh.
   cubeMesh = cube.GetComponent<MeshFilter>().sharedMesh;
   sphereMesh = sphere.GetComponent<MeshFilter>().sharedMesh;
   cylinderMesh = cylinder.GetComponent<MeshFilter>().sharedMesh;
	}
	
/// <summary>
/// Nothing here clears collidedObject when contact ends, so sticky placement uses the most recently
/// touched object even after the ghost moves away.
/// </summary>
public virtual void OnTriggerStay( Collider col ){
Debug.Log(col);
collidedObject = col.gameObject;
}

	
	
	public virtual void Update () {
	    NetworkView netView = GetComponent<NetworkView>();
        // Each peer has its own ghost, and only the owner's copy reads input, so one player's keys
        // never move another player's ghost.
        if (netView.isMine == true) 
      {
			     numObjects = GameObject.FindGameObjectsWithTag("Placeable");
 			     numObjectsText.GetComponent<Text>().text = numObjects.Length + " objects";   
 
			if(Input.GetKeyDown("1")){
			gameObject.GetComponent<MeshFilter>().mesh = cubeMesh;
			 cubePrefab = cube;
			 statusText.GetComponent<Text>().text = "cube";
			}else
			if(Input.GetKeyDown("2")){
			 cubePrefab = sphere;
			 statusText.GetComponent<Text>().text = "sphere";
			 gameObject.GetComponent<MeshFilter>().mesh = sphereMesh;
			}else
			if(Input.GetKeyDown("3")){
			 cubePrefab = cylinder;
 			 statusText.GetComponent<Text>().text = "cylinder";
			 gameObject.GetComponent<MeshFilter>().mesh = cylinderMesh;
			 
			}
			
			// The two branches exclude each other within a frame, so one Q press flips sticky mode
			// exactly once.
			if(Input.GetKeyDown("q") && stickyMode == true){
			 stickyMode = false;
			 stickyModeText.GetComponent<Text>().enabled = false;
			 Debug.Log(stickyMode);
			}else if (Input.GetKeyDown("q") && stickyMode == false){
			 stickyMode = true;
			 stickyModeText.GetComponent<Text>().enabled = true;
			 Debug.Log(stickyMode);
			}
			
	        if(hideCursor){
		           Screen.lockCursor = true;
		     }
		     else{
		           Screen.lockCursor = false;
		     }
				// E places one object per press; F is checked only when E is not pressed, and
				// places one object every frame while held.
				if(Input.GetKeyDown("e")) {
					 create = Network.Instantiate(cubePrefab, transform.position, transform.rotation, 0)  as GameObject;
								//Adust the size of this object to the size of the projected object
							create.transform.localScale = transform.localScale;
							//Set the object color to a random color
							create.GetComponent<Renderer>().material.color = new Color(Random.Range(0.0f, 1.0f),Random.Range(0.0f, 1.0f),Random.Range(0.0f, 1.0f));
								
								
							// Needs sticky mode and a remembered target tagged Placeable; contact
							// with anything else is ignored.
							if(stickyMode == true && collidedObject != null && collidedObject.tag=="Placeable"){
							Debug.Log(stickyMode);
								var netID = create.gameObject.GetComponent<NetworkView>().viewID;
							Debug.Log(collidedObject);
							stickyBlock(create, collidedObject, netID);
							}
							GetComponent<AudioSource>().pitch = Random.Range(0.0f, 2.0f);
							GetComponent<AudioSource>().Play();
					}else if (Input.GetKey(KeyCode.F)) {
					 create =  Network.Instantiate(cubePrefab, transform.position, transform.rotation, 0) as GameObject;
								//Adust the size of this object to the size of the projected object
							create.transform.localScale = transform.localScale;
							//Set the object color to a random color
							create.GetComponent<Renderer>().material.color = new Color(Random.Range(0.0f, 1.0f),Random.Range(0.0f, 1.0f),Random.Range(0.0f, 1.0f));
							GetComponent<AudioSource>().pitch = Random.Range(0.0f, 2.0f);
							GetComponent<AudioSource>().Play();
					}
					
			//scaling object
			if(Input.GetKey(KeyCode.LeftShift)){
			// Holding Left Shift raises the resize step from 0.01 to 0.09 per axis per frame, so
			// 10 frames of T grow a 1-unit ghost to 1.9.
			scaleRate = 0.09f;
			}else{
			scaleRate = 0.01f;
			}if(Input.GetKey(KeyCode.T)) {
			 transform.localScale += new Vector3 (scaleRate, scaleRate, scaleRate);
			}else if (Input.GetKey(KeyCode.G)){
			 transform.localScale -= new Vector3 (scaleRate, scaleRate, scaleRate);
			}
			
			// Keeps the ghost facing the same way as the camera, so placed objects take the
			// camera's rotation.
			transform.rotation = firstPersonCamera.transform.rotation;
			Vector3 localPos = transform.localPosition;
			// A scroll reading of 0.1 moves the ghost 0.3 units along its parent's z axis.
			localPos.z += Input.GetAxis ("Mouse ScrollWheel") * 3;
			transform.localPosition = localPos;
			
		// Narrows the field of view by 50 degrees when Left Control is pressed and widens it by 50
		// when the key is released.
		if (Input.GetKeyDown(KeyCode.LeftControl)) {
		Camera.main.fieldOfView-=50;
		}
		else if (Input.GetKeyUp(KeyCode.LeftControl))
		{
		Camera.main.fieldOfView+=50;
		}
			}
		}
	/// <summary>
	/// Ties the new block to col's rigidbody with a FixedJoint and parents it to col, so the two
	/// move as one.
	/// </summary>
	public virtual void stickyBlock(GameObject block, GameObject col, NetworkViewID netID){
			block.gameObject.AddComponent<FixedJoint>();
			block.gameObject.GetComponent<FixedJoint>().connectedBody = col.GetComponent<Rigidbody>();
			block.transform.parent = col.transform;
		}	
 
 

	public virtual void Main () {
			numObjectsText = GameObject.Find("numObjects");
 
 	}
}
