/*
 * Plays the clip whose name matches the key once on the singleton's AudioSource, and does nothing
 * when no SoundController is in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviourSingleton<SoundController>
{
	public List<AudioClip> clips;

	public static void Play(string key)
	{
		if (!Instance) return;
		Instance.GetComponent<AudioSource>().PlayOneShot(Instance.clips.Find(x => x.name == key));
	}
}
