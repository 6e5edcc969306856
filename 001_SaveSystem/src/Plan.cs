/*
 * Holds a plan's camera size, fog spheres, hidden objects and ambience clips. Init finds the
 * owning Scene two levels up and enlarges orthoSize on tablets. It also creates one looping
 * AudioSource per clip, routed to the mixer's first Ambiance group. PlayAmbiance and StopAmbiance
 * then pass a source by index to the audio manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class Plan : MonoBehaviour
{
	[HideInInspector] public Scene parentScene;

	public bool activated;

	public float orthoSize;
	public List<FogSphereData> listFog;
	public List<GameObject> listHiddenObjects;

	public List<AudioClip> ambiances;
	[HideInInspector] public List<AudioSource> listAmbiances;

	float baseOrthoSize;

	public void Init()
	{
		parentScene = transform.parent.parent.GetComponent<Scene>();
		activated = true;

		// The inspector value is kept as the base; on tablet, 5 becomes 6.
		baseOrthoSize = orthoSize;
		if (R.get.ui.isTablet)
		{
			orthoSize = baseOrthoSize * 1.2f;
		}

		//Ambiances
		listAmbiances = new List<AudioSource>();
		
		if (ambiances != null)
		{
			foreach (AudioClip clip in ambiances)
			{
				AudioSource source = gameObject.AddComponent<AudioSource>();
				source.clip = clip;
				source.loop = true;
				source.playOnAwake = false;
				source.outputAudioMixerGroup = R.get.audio.mixer.FindMatchingGroups("Ambiance")[0];
				listAmbiances.Add(source);
			}
		}
	}

	public void PlayAmbiance(int num = 0)
	{
		// An index at or past the count does nothing, so a plan without clips ignores the call.
		if (listAmbiances.Count <= num) { return; }
		R.get.audio.PlayAmbiance(listAmbiances[num]);
	}

	public void StopAmbiance(int num = 0)
	{
		if (listAmbiances.Count <= num) { return; }
		R.get.audio.StopAmbiance(listAmbiances[num]);
	}
}
