/*
 * Loops random background music: whenever the AudioSource is not playing, it picks a clip from
 * music at random and starts it.
 */
using UnityEngine;

[System.Serializable]
public class musicPlayer :MonoBehaviour {
 public AudioClip[] music;

	public virtual void Start () {
 	}

public virtual void Update () {
	if (!GetComponent<AudioSource>().isPlaying) playRandomMusic();
 	}
 
 public virtual void playRandomMusic() {
 GetComponent<AudioSource>().clip = music[Random.Range (0, music.Length)];
 GetComponent<AudioSource>().Play();
 }
}
