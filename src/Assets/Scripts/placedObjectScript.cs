/*
 * Each frame, copies the object's material color into a public field and destroys the object once
 * its height drops below zero.
 */
using System;
using UnityEngine;


[Serializable]
public class placedObjectScript : MonoBehaviour
{
	public Color currentColor;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		this.currentColor = this.gameObject.GetComponent<Renderer>().material.color;
		this.gameObject.GetComponent<Renderer>().material.color = this.currentColor;
		if (this.transform.position.y < 0)
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}

	public virtual void OnSerializeNetworkView(BitStream stream, NetworkMessageInfo info)
	{
	}
}
