/*
 * Drives a see-through placement preview that follows the first-person view, scrolls along its
 * local z axis and resizes with the Scale input. Pressing Place spawns one copy of the placement
 * prefab at the preview's position and size. Holding Spam Blocks spawns a copy every frame and
 * pushes it upward. Each copy gets a random color, the current physics and interpolation settings,
 * and plays this object's sound at a random pitch.
 */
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

	public virtual void Start()
	{
		// Half alpha makes the preview look different from the solid objects it places.
		Color color = this.gameObject.GetComponent<Renderer>().material.color;
		color.a = 0.5f;
		this.gameObject.GetComponent<Renderer>().material.color = color;
	}

	public virtual void Update()
	{
		this.placeObjects();
	}

	public virtual void placeObjects()
	{
		this.transform.rotation = this.firstPerson.transform.rotation;
		Vector3 localPosition = this.transform.localPosition;
		// A scroll reading of 0.1 with scrollSpeed 3 moves the preview 0.3 units along its
		// parent's z axis.
		localPosition.z += Input.GetAxis("Mouse ScrollWheel") * this.scrollSpeed;
		this.transform.localPosition = localPosition;
		// A negative x scale resets all three axes to 0.1. Otherwise the Scale axis times
		// scaleSpeed is added to each axis.
		if (this.transform.localScale.x < 0)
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
			// The copy keeps the prefab's own x tilt but takes the preview's y and z rotation.
			GameObject placedObject = (GameObject)UnityEngine.Object.Instantiate(this.currentPlacement, this.transform.position, Quaternion.Euler(this.currentPlacement.transform.eulerAngles.x, this.transform.eulerAngles.y, this.transform.eulerAngles.z));
			placedObject.transform.localScale = this.transform.localScale;
			placedObject.GetComponent<Renderer>().material.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			if (!this.physicsEnabled)
			{
				// A kinematic body ignores gravity and forces, so the copy stays where it was
				// placed.
				placedObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			if (this.interpolate)
			{
				placedObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			}
			// Only single placements take objectMass; spammed copies keep the prefab's mass.
			placedObject.GetComponent<Rigidbody>().mass = this.objectMass;
			AudioSource component = this.GetComponent<AudioSource>();
			// The pitch is random between 0 and 1.5 so repeated placements sound different. This
			// needs an AudioSource on the preview.
			component.pitch = UnityEngine.Random.Range(0f, 1.5f);
			component.Play();
		}
		else if (Input.GetButton("Spam Blocks"))
		{
			GameObject placedObject = (GameObject)UnityEngine.Object.Instantiate(this.currentPlacement, this.transform.position, this.transform.rotation);
			placedObject.transform.localScale = this.transform.localScale;
			placedObject.GetComponent<Renderer>().material.color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
			if (!this.physicsEnabled)
			{
				placedObject.GetComponent<Rigidbody>().isKinematic = true;
			}
			if (this.interpolate)
			{
				placedObject.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
			}
			// One push of 3000 along the preview's local up axis, applied in the frame the copy is
			// spawned.
			placedObject.GetComponent<Rigidbody>().AddForce(this.transform.up * 3000f);
			AudioSource component = this.GetComponent<AudioSource>();
			component.pitch = UnityEngine.Random.Range(0f, 1.5f);
			component.Play();
		}
	}

	/// <summary>
	/// Toggles physicsEnabled, which only affects objects spawned after the call.
	/// </summary>
	public virtual void disablePhysics()
	{
		if (this.physicsEnabled)
		{
			this.physicsEnabled = false;
		}
		else
		{
			this.physicsEnabled = true;
		}
	}
}
