using System;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Audio;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

/// <summary>
/// Manages the sounds.
/// </summary>
public class SoundManager : SerializedMonoBehaviour
{
    /// <summary>
    /// Each mixer group enum name must match a group in this mixer. Parameters used here must be
    /// exposed under the names passed to DOSetFloat.
    /// </summary>
    public AudioMixer mixer;
    public List<SoundAsset> soundAssets;
	[HideInInspector]
	public Dictionary<string, AudioSource> sounds;
	[HideInInspector]
	public static bool muted;
	int lastTokenUnlock; 
	int lastTokenShardUnlock; 
	int lastNewDialog; 

	public static Dictionary<string, AudioClip> dicoDialogsOld;
	public List<AudioClip> listDialogs;
	[HideInInspector]
	public Dictionary<string, AudioClip> dicoDialogs;

	[SerializeField]
	private MixerGroupType dialogMixerGroup;
	private AudioSource dialogAudioSource;

	public virtual void Init()
    {
		sounds = new Dictionary<string, AudioSource>();
		LoadSoundAssets(soundAssets);
		LoadDialogs();

		// The loop sources are started and paused at once, so EnterMindMode and EnterObjectiveMenu
		// can UnPause them later; UnPause on a never-played source would not start it. Throws if
		// no sound asset is named "LoopMindMode".
		if (R.@get.state == GameState.LEVEL)
		{
			sounds["LoopMindMode"].Play(); sounds["LoopMindMode"].Pause();
			if (sounds.ContainsKey("LoopObjMenu")) { sounds["LoopObjMenu"].Play(); sounds["LoopObjMenu"].Pause(); }
		}
	}

	/// <summary>
	///  Get the AudioClip corresponding to the provided ID.
	/// </summary>
	/// <param name="id">Key that identifies the AudioClip you're looking for</param>
	/// <returns>The corresponding AudioClip; null if none was found</returns>
	public AudioClip GetDialogAudioClip(string id)
	{
		AudioClip	clip;

		if (dicoDialogs.TryGetValue(id, out clip))
		{
			return (clip);
		}

		Debug.LogWarning("GetDialogAudioClip failed because " + id + " doesn't exist in dicoDialogs (audio file doesn't exist in resources folder)");
		return (null);
	}

	public void LoadSoundAssets(List<SoundAsset> listSounds)
    {
        if (listSounds != null)
        {
            foreach (SoundAsset soundAsset in listSounds)
			{
				AudioSource audioSource = gameObject.AddComponent<AudioSource>();
				audioSource.clip = soundAsset.clip;
				audioSource.playOnAwake = false;
				audioSource.loop = soundAsset.loop;
				// FindMatchingGroups takes a path substring, and index 0 is the first match. An
				// enum name that matches no group throws here.
				audioSource.outputAudioMixerGroup = mixer.FindMatchingGroups(soundAsset.mixerGroup.ToString())[0];

				// The indexer overwrites the entry, so a duplicate name keeps the last asset. The
				// earlier AudioSource stays attached but is unreachable.
				sounds[soundAsset.name] = audioSource;
			}
        }
    }

	public void LoadDialogs()
    {
		if (listDialogs != null)
        {
			// The dictionary and the dialog source are only built when listDialogs is set. If it
			// is null, GetDialogAudioClip throws, and StopDialog and PlayDialogId only log.
			dicoDialogs = new Dictionary<string, AudioClip>();
			foreach (AudioClip dialog in listDialogs)
            {
				if (dialog != null && dialog.name != "")
                {
					// Add throws on a duplicate clip name, which aborts loading before the dialog
					// source is created.
					dicoDialogs.Add(dialog.name, dialog);
				}
			}

			
			GameObject dialog_GO = new GameObject("Dialogs");
			dialog_GO.transform.parent = transform;
			dialogAudioSource = dialog_GO.AddComponent<AudioSource>();
			dialogAudioSource.playOnAwake = false;
			dialogAudioSource.spatialize = false;
			dialogAudioSource.spread = 0;
			dialogAudioSource.outputAudioMixerGroup = mixer.FindMatchingGroups(dialogMixerGroup.ToString())[0];
		}
	}

	/// <summary>
	///  Play a given sound asset if it exists. Has a potential looping behaviour, depending on the sound asset.
	/// </summary>
	/// <param name="id">name of the sound asset</param>
	/// <returns>True if the desired sound exists</returns>
	public bool Play(string id)
	{
		if (sounds.ContainsKey(id))
        {
			sounds[id].Play();
			return (true);
        }
		return (false);
	}

	/// <summary>
	///  Plays the sound which corresponds to the provided id exactly one time.
	///  Does not interrupt the current sound if it's already playing.
	/// </summary>
	/// <param name="id">Key that identifies the said sound</param>
	/// <returns>True if the desired sound exists</returns>
	public	bool PlayOneShot(string id)
    {
		if (sounds.ContainsKey(id))
        {
			// PlayOneShot layers a new instance and leaves any running Play of the same source
			// untouched.
			sounds[id].PlayOneShot(sounds[id].clip);
			return (true);
		}
		return (false);
	}

	/// <summary>
	///  Plays the sound which corresponds to the provided id with its volume set to 0.
	/// </summary>
	/// <param name="id">Key that identifies the said sound</param>
	/// <returns>True if the desired sound exists</returns>
	public bool PlayMuted(string id)
    {
		if (sounds.ContainsKey(id))
        {
			// The volume stays at 0 until a fade or other call raises it.
			sounds[id].volume = 0;
			sounds[id].Play();
			return (true);
        }
		return (false);
    }

	/// <summary>
	///  Smoothly increases the sound of the provided id from 0 to 1 volume.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	/// <param name="duration">How long this action should take</param>
	public void FadeIn(string id,float duration=1f)
    {
		if (sounds.ContainsKey(id))
        {
			// A fade still running on the source, such as FadeOutAndStop's, is dropped first.
			DOTween.Kill(sounds[id]);
			sounds[id].volume = 0;
			sounds[id].Play();
			sounds[id].DOFade(1f, duration).SetEase(Ease.OutQuad);
        }
    }

	/// <summary>
	///  Smoothly decreases the sound of the provided id to 0 volume, then ensures the sound has stopped.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	/// <param name="duration">How long this action should take</param>
	public void FadeOutAndStop(string id, float duration = 0.75f)
	{
		if (sounds.ContainsKey(id))
		{
			sounds[id].DOFade(0f, duration).SetEase(Ease.InQuad).OnComplete(() => Stop(id));
		}
	}

	/// <summary>
	///  Smoothly decreases the sound of the provided id to 0 volume, then ensures the sound has been paused.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	public void FadeOutAndPause(string id)
	{
		if (sounds.ContainsKey(id))
		{
			sounds[id].DOFade(0f, 0.75f).SetEase(Ease.InQuad).OnComplete(() => Pause(id));
		}
	}

	/// <summary>
	///  Smoothly decreases the sound of the provided id to 0 volume.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	public void FadeOutAndMute(string id)
	{
		if (sounds.ContainsKey(id))
		{
			sounds[id].DOFade(0f, 0.75f).SetEase(Ease.InQuad);
		}
	}

	/// <summary>
	///  Simply stops the sound of the provided id.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	public void Stop(string id)
	{
		if (sounds.ContainsKey(id))
		{
			sounds[id].Stop();
		}
	}

	/// <summary>
	///  Simply pauses the sound of the provided id.
	/// </summary>
	/// <param name="id">Key that identifies the desired sound</param>
	public	void Pause(string id)
    {
		if (sounds.ContainsKey(id))
        {
			sounds[id].Pause();
        }
    }

	/// <summary>
	///  Plays the provided ambiance.
	/// </summary>
	/// <param name="ambiance">A non-null reference to an existing AudioSource component.</param>
	public	void PlayAmbiance(AudioSource ambiance)
    {
		// Volume is set to 0 after Play, so the source may sound for a brief moment at its old
		// level before the fade starts.
		ambiance.Play();
		ambiance.volume = 0;
		ambiance.DOFade(1f, 0.35f).SetEase(Ease.OutQuad);
    }

	/// <summary>
	///  Progressively decreases the volume of the provided ambiance to 0.
	/// </summary>
	/// <param name="ambiance">A non-null reference to an existing AudioSource component.</param>
	public void StopAmbiance(AudioSource ambiance)
	{
		// The source is only faded to 0. It is never stopped, so it keeps playing silently.
		ambiance.DOFade(0f, 0.4f).SetEase(Ease.InQuad);
	}

	/// <summary>
	///  Plays the sounds associated to the player entering and inspecting the map. Does so by unmuting the looped map sound.
	/// </summary>
	public void EnterMap()
    {
		// The indexers throw KeyNotFoundException if "EnterMap" or "ClickMap" is absent. Only the
		// loop is guarded.
		sounds["EnterMap"].Play();
		if (sounds.ContainsKey("LoopMap"))
        {
			sounds["LoopMap"].volume = 0;
			sounds["LoopMap"].Play();
			sounds["LoopMap"].DOFade(1f, 0.6f).SetEase(Ease.InQuad);
		}
	}

	/// <summary>
	///  Plays the sounds associated to the player leaving the map inspection. Does so by reducing the volume of the looped map sound.
	/// </summary>
	public void QuitMap()
    {
		sounds["ClickMap"].Play();
		if (sounds.ContainsKey("LoopMap"))
        {
			sounds["LoopMap"].volume = 1f;
			sounds["LoopMap"].DOFade(0f, 0.5f).SetEase(Ease.InQuad).OnComplete(EndLoopMap);
		}
	}

	void EndLoopMap()
    {
		if (sounds.ContainsKey("LoopMap"))
		{
			sounds["LoopMap"].Pause();
		}
	}


	/// <summary>
	///  Plays the sounds associated to the player entering the Mind Mode. Does so by unmuting the looped Mind Mode sounds, and applying filters on the ambiance and music AudioMixerGroups.
	/// </summary>
	public void EnterMindMode()
    {
		sounds["EnterMindMode"].Play();
		if (sounds.ContainsKey("LoopMindMode"))
		{
			sounds["LoopMindMode"].volume = 0;
			sounds["LoopMindMode"].UnPause();
			sounds["LoopMindMode"].DOFade(1f, 0.6f).SetEase(Ease.InQuad);
		}

		// 2500 Hz cuts off the highs while the mode is open. QuitMindMode restores 22000 Hz, about
		// the top of the audible range.
		mixer.DOSetFloat("AmbianceCutoff", 2500f, 0.45f).SetEase(Ease.InQuad);
		mixer.DOSetFloat("AmbianceVolume", -5f, 0.3f).SetEase(Ease.InQuad);
		mixer.DOSetFloat("MusicCutoff", 2500f, 0.45f).SetEase(Ease.InQuad);
	}

	/// <summary>
	///  Plays the sounds associated to the player leaving the Mind Mode. Does so by muting the looped Mind Mode sound, and stopping the filters on the ambiance and music AudioMixerGroups.
	/// </summary>
	public void QuitMindMode()
    {
		Play("ExitMindMode");
		if (sounds.ContainsKey("LoopMindMode"))
        {
			sounds["LoopMindMode"].volume = 1f;
			// The loop is paused once faded out, so EnterMindMode can UnPause it.
			sounds["LoopMindMode"].DOFade(0f, 0.5f).SetEase(Ease.InQuad).OnComplete(() => Pause("LoopMindMode"));
		}

		mixer.DOSetFloat("AmbianceCutoff", 22000f, 0.25f).SetEase(Ease.OutQuad);
		mixer.DOSetFloat("AmbianceVolume",0f, 0.3f).SetEase(Ease.InQuad);
		mixer.DOSetFloat("MusicCutoff", 22000f, 0.25f).SetEase(Ease.OutQuad);
	}


	/// <summary>
	///  Plays the sounds associated to the player entering the Objective Menu. Does so by unmuting the looped Objective Menu sound, and applying filters on the ambiance AudioMixerGroup.
	/// </summary>
	public void EnterObjectiveMenu()
    {
		sounds["EnterObjMenu"].Play();
		if (sounds.ContainsKey("LoopObjMenu"))
        {
			sounds["LoopObjMenu"].volume = 0;
			// UnPause only resumes a paused source; Init starts and pauses this loop as it does
			// "LoopMindMode".
			sounds["LoopObjMenu"].UnPause();
			sounds["LoopObjMenu"].DOFade(1f, 0.6f).SetEase(Ease.InQuad);
		}

		mixer.DOSetFloat("AmbianceCutoff", 2500f, 0.45f).SetEase(Ease.InQuad);
		mixer.DOSetFloat("AmbianceVolume", -4f, 0.3f).SetEase(Ease.InQuad);
	}

	/// <summary>
	///  Plays the sounds associated to the player leaving the Objective Menu. Does so by muting the looped Objective Menu sound, and stopping the filters on the ambiance AudioMixerGroup.
	/// </summary>
	public void QuitObjectiveMenu()
    {
		Play("ExitObjMenu");
		if (sounds.ContainsKey("LoopObjMenu"))
        {
			sounds["LoopObjMenu"].volume = 1f;
			// As in QuitMindMode, the loop is paused once faded out.
			sounds["LoopObjMenu"].DOFade(0f, 0.5f).SetEase(Ease.InQuad).OnComplete(() => Pause("LoopObjMenu"));
		}

		mixer.DOSetFloat("AmbianceCutoff",22000f, 0.25f).SetEase(Ease.OutQuad);
		mixer.DOSetFloat("AmbianceVolume", 0f, 0.3f).SetEase(Ease.InQuad);
	}

	/// <summary>
	///  Plays a random "unlock token" Sound. Does so by picking one randomly among the existing ones, excluding the one that was played during the last time this function was called. Allows for a smooth and not repetitive sound when spamming interactions with things which use this method.
	/// </summary>
	public void UnlockToken()
    {
		// Range(1, 4) yields 1 to 3, so the variants are UnlockToken1 to UnlockToken3. The retry
		// loop only ends because there are at least two values to pick from.
		int index = UnityEngine.Random.Range(1, 4); while (index == lastTokenUnlock) index = UnityEngine.Random.Range(1, 4);
		lastTokenUnlock = index;
		sounds["UnlockToken" + index].Play();
	}

	/// <summary>
	///  Plays a random "unlock token shard" Sound. Does so by picking one randomly among the existing ones, excluding the one that was played during the last time this function was called. Allows for a smooth and not repetitive sound when spamming interactions with things which use this method.
	/// </summary>
	public void UnlockTokenShard()
    {
		// Both the first pick and a retry span 1 to 3, as in UnlockToken.
		int index = UnityEngine.Random.Range(1, 4); while (index == lastTokenShardUnlock) index = UnityEngine.Random.Range(1, 4);
		lastTokenShardUnlock = index;
		sounds["UnlockTokenShard" + index].Play();
	}

	/// <summary>
	///  Plays a random "new dialog" Sound. Does so by picking one randomly among the existing ones, excluding the one that was played during the last time this function was called. Allows for a smooth and not repetitive sound when spamming interactions with things which use this method.
	/// </summary>
	public void NewDialog()
    {
		// Range(1, 7) yields 1 to 6, so NewDialog1 to NewDialog6 must all exist. Each call leaves
		// the chosen source at volume 0.4.
		int index = UnityEngine.Random.Range(1, 7);while (index == lastNewDialog) index = UnityEngine.Random.Range(1, 7);
		lastNewDialog = index;
		sounds["NewDialog" + index].volume = 0.4f;
		sounds["NewDialog" + index].Play();
	}

	/// <summary>
	///  Stops all dialogues.
	/// </summary>
	public void StopDialog()
	{
        if (dicoDialogs == null)
        {
			Debug.Log("Can't stop dialog with sound manager not initialized");
			return;
		}
		dialogAudioSource.Stop();
	}

	/// <summary>
	///  Plays the requested dialog.
	/// </summary>
	/// <param name="id">Name of the dialog to play</param>
	public void PlayDialogId(string id)
	{
		if (dicoDialogs == null)
		{
			// This message is shared with StopDialog even though this path plays a line.
			Debug.Log("Can't stop dialog with sound manager not initialized");
			return;
		}
		else
        {
			AudioClip clipDialog = GetDialogAudioClip(id);
			// The current line is stopped even when the new id is not found, so an unknown id
			// silences dialog.
			dialogAudioSource.Stop();
			if (null != clipDialog)
			{
				dialogAudioSource.clip = clipDialog;
				dialogAudioSource.Play();
			}
		}
	}

	/// <summary>
	///  Progressively silences the master volume of the mixer. Sounds are not stopped.
	/// </summary>
	public void Mute()
    {
		muted = true;
		// Killing by id first stops a running Mute or Unmute tween, so rapid toggles do not fight
		// over MasterVolume.
		DOTween.Kill("TweenMute");
		// -80 dB is the mixer's floor and is treated as silence. The sources keep playing.
		mixer.DOSetFloat("MasterVolume", -80f, 0.3f).SetEase(Ease.InQuad).SetId("TweenMute");

	}

	/// <summary>
	///  Progressively restores the master volume of the mixer.
	/// </summary>
	public void Unmute()
    {
		muted = false;
		DOTween.Kill("TweenMute");
		mixer.DOSetFloat("MasterVolume", 0, 0.3f).SetEase(Ease.OutQuad).SetId("TweenMute");
	}

}
