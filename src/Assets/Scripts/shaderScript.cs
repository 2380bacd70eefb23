/*
 * A component that does nothing on start or per frame.
 */
using System;
using UnityEngine;


[Serializable]
public class shaderScript : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
