// Stand-in for the Unity engine: rendering, sound and camera components. Nothing is drawn or heard.
using System;
using System.Linq;

namespace UnityEngine;

public class Renderer : Component
{
	public Material material = new Material();
}

public class Material : Object
{
	public Color color = Color.white;
}

public class Mesh : Object { }

public class MeshFilter : Component
{
	public Mesh mesh;
	public Mesh sharedMesh { get => mesh; set => mesh = value; }
}

public class AudioClip : Object
{
	public float length = 1;
}

// Plays for the clip's length, in real time.
public class AudioSource : Behaviour
{
	public AudioClip clip;
	public float pitch = 1;
	float end;
	public bool isPlaying => clip != null && Time.unscaledTime < end;
	public void Play() => end = Time.unscaledTime + (clip?.length ?? 0);
}

public class Camera : Behaviour
{
	public float fieldOfView = 60;

	public static Camera main => GameObject.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
		.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

	// The ray from the camera through a screen point, with fieldOfView as the vertical angle.
	public Ray ScreenPointToRay(Vector3 position)
	{
		var h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		var d = new Vector3((position.x / Screen.width * 2 - 1) * h * Screen.width / Screen.height, (position.y / Screen.height * 2 - 1) * h, 1);
		return new Ray { origin = transform.position, direction = transform.rotation * d.normalized };
	}
}
