using UnityEngine;
using System;

[Serializable]
public class ButtonPressSound : MonoBehaviour 
{
	public static ButtonPressSound instance;

	public void Awake()
	{
		// Keeps this object, and its audio source, alive across scene loads.
		DontDestroyOnLoad (this);
	}

	public void Start()
	{
		// The first instance to start is the one that plays. Later copies, from loading its scene
		// again, are destroyed.
		if (!instance)
			instance = this;
		else
			Destroy(gameObject);
	}
	
	public static void Play()
	{
		// Does nothing when no instance exists, when a click is still sounding, or when sound
		// effects are off, so quick clicks never overlap.
		if (instance && !instance.audio.isPlaying && GameManager.GetInstance().GetSoundEffects())
			instance.audio.Play ();
	}
}
