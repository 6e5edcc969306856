/*
 * Serializable entry pairing a named clip with looping and a mixer group.
 */
using System;
using UnityEngine;

[Serializable]
public class SoundAsset
{
    public string name;
    public AudioClip clip;
    public bool loop;
    public MixerGroupType mixerGroup;
}
