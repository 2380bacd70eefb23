/*
 * Spawns a green copy of the cube prefab at a random spot around the spawn area, repeating on a
 * timer.
 */
using System;
using UnityEngine;


[Serializable]
public class spawnScript : MonoBehaviour
{
	public GameObject cubePrefab;
	public GameObject spawnArea;
	public float spawnRate = 0.1f;

	public virtual void Start()
	{
		// The first spawn is immediate. The interval is read only here, so later changes to
		// spawnRate do not change it.
		this.InvokeRepeating("spawnCube", 0f, this.spawnRate);
	}

	public virtual void Update()
	{
	}

	public virtual void spawnCube()
	{
		Vector3 position = this.spawnArea.transform.position;
		// The spawn point moves up to 20 units on x and 10 on z, keeping the spawn area's height.
		position += new Vector3(UnityEngine.Random.Range(-20f, 20f), 0f, UnityEngine.Random.Range(-10f, 10f));
		GameObject cube = (GameObject)UnityEngine.Object.Instantiate(this.cubePrefab, position, Quaternion.identity);
		cube.GetComponent<Renderer>().material.color = Color.green;
	}
}
