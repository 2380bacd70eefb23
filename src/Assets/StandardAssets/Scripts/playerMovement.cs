/*
 * Provides first-person control for a networked player. Only the peer that owns the NetworkView
 * enables this player's camera and reads input. Mouse X turns the body, Mouse Y tilts the main
 * camera, and the movement axes drive the CharacterController relative to where the body faces.
 */
using UnityEngine;

[System.Serializable]
public class playerMovement :MonoBehaviour {
	public float speed = 7.0f; 
	public float mouseSensitivity = 1.0f; 
	public GameObject thisCamera; 
 
	public float verticalRotation = 0; 
	public float upDownRange = 60.0f; 
	public int jumpForce = 200; 

	public virtual void Start () 
{
    NetworkView netView = GetComponent<NetworkView>();
    if (netView.isMine == true) 
    {
        thisCamera.GetComponent<Camera>().enabled = true;
    }
}
	
  public virtual void Update () 
   {
        NetworkView netView = GetComponent<NetworkView>();
        if (netView.isMine == true) 
      {
            InputMovement();
      }
   }
	
	public virtual void InputMovement () 
{
var mouseMovement = Input.GetAxis("Mouse X") * mouseSensitivity;
        transform.Rotate(0, mouseMovement, 0);
  
        verticalRotation = verticalRotation - Input.GetAxis("Mouse Y") * mouseSensitivity; 
        // Pitch stays within plus or minus upDownRange, so with 60 the view stops at 60 degrees up
        // or down.
        verticalRotation = Mathf.Clamp(verticalRotation, -upDownRange, upDownRange); 
        Camera.main.transform.localRotation = Quaternion.Euler (verticalRotation, 0, 0);
  
        CharacterController controller = GetComponent<CharacterController>();
	    var fwdSpeed = Input.GetAxis("Vertical") * speed;
	    var sideSpeed = Input.GetAxis("Horizontal") * speed;
		var speedVector = new Vector3(sideSpeed, 0, fwdSpeed);
  		// Rotating the input by the body's rotation turns "forward" into the direction the player
  		// is facing.
  		speedVector = transform.rotation * speedVector;
  
  		controller.SimpleMove(speedVector);
		if(Input.GetKeyDown(KeyCode.Space)) {
		GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForce);
		}
}
}
