using System;
using UnityEngine;


[Serializable]
public class sPlaceCube : MonoBehaviour
{
	public GameObject currentPlacement;
	public GameObject firstPerson;
	public float scaleSpeed = 0.1f;
	public float scrollSpeed = 3f;

	public bool physicsEnabled = true;
	public bool interpolate = false;

	public float objectMass = 1f;

	public sPlaceCube()
	{
		this.scaleSpeed = 0.1f;
		this.scrollSpeed = 3f;
		this.physicsEnabled = true;
		this.objectMass = 1f;
	}

	public virtual void Start()
	{
		float num = 0.5f;
		Color color = this.gameObject.GetComponent<Renderer>().material.color;
		color.a = num;
		this.gameObject.GetComponent<Renderer>().material.color = color;
	}

	public virtual void Update()
	{
		this.placeObjects();
	}

	public virtual void placeObjects()
	{
		this.transform.rotation = this.firstPerson.transform.rotation;
		float z = this.transform.localPosition.z + Input.GetAxis("Mouse ScrollWheel") * this.scrollSpeed;
		Vector3 localPosition = this.transform.localPosition;
		localPosition.z = z;
		this.transform.localPosition = localPosition;
		if (!(this.transform.localScale.x >= 0))
		{
			this.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		}
		else
		{
			this.transform.localScale = this.transform.localScale + new Vector3(Input.GetAxis("Scale") * this.scaleSpeed, Input.GetAxis("Scale") * this.scaleSpeed, Input.GetAxis("Scale") * this.scaleSpeed);
		}
		this.transform.localScale = this.transform.localScale + new Vector3(Input.GetAxis("Scale") * this.scaleSpeed, Input.GetAxis("Scale") * this.scaleSpeed, Input.GetAxis("Scale") * this.scaleSpeed);
		if (Input.GetButtonDown("Place"))
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.currentPlacement, this.transform.position, Quaternion.Euler(this.currentPlacement.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
			gameObject.transform.localScale = this.transform.localScale;
			gameObject.GetComponent<Renderer>().material.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			if (!this.physicsEnabled)
			{
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			if (this.interpolate)
			{
				gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			}
			gameObject.GetComponent<Rigidbody>().mass = this.objectMass;
			AudioSource component = this.GetComponent<AudioSource>();
			component.pitch = UnityEngine.Random.Range(0f, 1.5f);
			component.Play();
		}
		else if (Input.GetButton("Spam Blocks"))
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.currentPlacement, this.transform.position, this.transform.rotation);
			gameObject.transform.localScale = this.transform.localScale;
			gameObject.GetComponent<Renderer>().material.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			if (!this.physicsEnabled)
			{
				gameObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			if (this.interpolate)
			{
				gameObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			}
			gameObject.GetComponent<Rigidbody>().AddForce(this.transform.up * 3000f);
			AudioSource component = this.GetComponent<AudioSource>();
			component.pitch = UnityEngine.Random.Range(0f, 1.5f);
			component.Play();
		}
	}

	public virtual void disablePhysics()
	{
		bool flag = true;
		if (this.physicsEnabled == flag)
		{
			this.physicsEnabled = false;
		}
		else
		{
			this.physicsEnabled = true;
		}
	}
}
