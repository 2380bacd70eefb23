/*
 * Spins a preview object slowly and lets keys 1 to 4 choose the shape to place. Each key swaps
 * this object's mesh and the placer's mesh, and sets the placer's sPlaceCube.currentPlacement to
 * the matching object.
 */
using UnityEngine;

[System.Serializable]
public class objectRotate :MonoBehaviour {
 public GameObject placer;
 public Mesh cubeMesh;
 public Mesh sphereMesh;
 public Mesh cylinderMesh;
 public Mesh coneMesh;

 public GameObject cube;
 public GameObject sphere;
 public GameObject cylinder;
 public GameObject cone;
 
 	public virtual void Start () {
 	}

public virtual void Update () {
	// Turns 10 degrees per second about the left axis, whatever the frame rate.
	gameObject.transform.Rotate(Vector3.left, 10 * Time.deltaTime);
		if(Input.GetKeyDown("1")){
			gameObject.GetComponent<MeshFilter>().mesh = cubeMesh;
			placer.gameObject.GetComponent<MeshFilter>().mesh = cubeMesh;
			placer.GetComponent<sPlaceCube>().currentPlacement = cube;
		}else if(Input.GetKeyDown("2")){
			 gameObject.GetComponent<MeshFilter>().mesh = sphereMesh;
			 placer.gameObject.GetComponent<MeshFilter>().mesh = sphereMesh;
			 placer.GetComponent<sPlaceCube>().currentPlacement = sphere;
		}else if(Input.GetKeyDown("3")){
		     gameObject.GetComponent<MeshFilter>().mesh = cylinderMesh;
		     placer.gameObject.GetComponent<MeshFilter>().mesh = cylinderMesh;
		     placer.GetComponent<sPlaceCube>().currentPlacement = cylinder;
		}else if(Input.GetKeyDown("4")){
		     gameObject.GetComponent<MeshFilter>().mesh = coneMesh;
		     placer.gameObject.GetComponent<MeshFilter>().mesh = coneMesh;
		     placer.GetComponent<sPlaceCube>().currentPlacement = cone;
		     // Only for the cone: copies the cone's x rotation onto the preview and keeps the
		     // preview's own y and z.
		     gameObject.transform.rotation = Quaternion.Euler(cone.transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		}
 	}
 
}
