/*
 * Plays the closing video with subtitles, then the credits. Init fills eight subtitle texts and
 * starts the subtitle timeline. PlayCutscene runs the video, fades to black near its end, shows
 * the credits and waits for SetOkCredits before loading a scene. Skip swaps the running coroutine
 * for AnimSkip, which reaches the same credits step and always ends in MainMenu.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class Cutscene7 : Cutscene
{
	private bool okCredits;

	private PlayableDirector timeline;

	public override void Init()
	{
		GameObject.Find("Subtitle1").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale7");
		GameObject.Find("Subtitle2").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale8");
		GameObject.Find("Subtitle3").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale9");
		GameObject.Find("Subtitle4").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale10");
		GameObject.Find("Subtitle5").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale11");
		GameObject.Find("Subtitle6").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale12");
		GameObject.Find("Subtitle7").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale13");
		GameObject.Find("Subtitle8").GetComponent<TextMeshPro>().text = R.get.textManager.GetText("Tale14");
		timeline = GameObject.Find("Timeline_Subtitles").GetComponent<PlayableDirector>();
		timeline.Play();
		base.Init();
	}

	public override IEnumerator PlayCutscene()
	{
		R.get.ui.SetOverlayBlack(loading: true);
		yield return new WaitForSeconds(1f);
		video.Play();
		R.get.audio.FadeIn("Cutscene", 1f);
		yield return new WaitForSeconds(0.2f);
		R.get.ui.HideOverlay(loading: true, 1.85f);
		okToStop = true;
		yield return new WaitForSeconds(duration - 0.8f);
		tooLateToStop = true;
		R.get.ui.HideButtonSkip();
		R.get.ui.SetOverlayBlack(loading: false);
		R.get.ui.ShowOverlay(loading: false, 2f);
		R.get.audio.FadeOutAndStop("Cutscene", 2f);
		yield return new WaitForSeconds(2.5f);
		R.get.audio.FadeIn("Credits", 1f);
		R.get.ui.ShowCredits(true);
		// This polls once per frame, and only SetOkCredits ends the wait, so the credits stay up
		// until other code calls it.
		while (!okCredits)
		{
			yield return null;
		}
		R.get.audio.FadeOutAndStop("Credits", 0.75f);
		R.get.ui.SetOverlayBlack(loading: true);
		yield return new WaitForSeconds(0.75f);
		if (ID != 7)
		{
			SceneManager.LoadSceneAsync("Level " + ID);
		}
		else
		{
			SceneManager.LoadSceneAsync("MainMenu");
		}
	}

	public override void Skip()
	{
		R.get.ui.HideButtonSkip();
		// Skip acts only after the video has started and before the outro has begun. Setting
		// tooLateToStop at once makes any later call do nothing.
		if (!tooLateToStop && okToStop)
		{
			tooLateToStop = true;
			// The running PlayCutscene is stopped first; otherwise its own outro and credits would
			// also run beside AnimSkip's.
			StopCoroutine(coroutineCutscene);
			StartCoroutine(AnimSkip());
		}
	}

	private IEnumerator AnimSkip()
	{
		R.get.ui.SetOverlayBlack(loading: false);
		R.get.ui.ShowOverlay(loading: false, 2f);
		R.get.audio.FadeOutAndStop("Cutscene", 0.75f);
		yield return new WaitForSeconds(2f);
		// The video is stopped only after the 2 s fade to black, so the cut happens behind the
		// overlay.
		video.Stop();
		yield return new WaitForSeconds(1f);
		R.get.audio.FadeIn("Credits", 1f);
		R.get.ui.ShowCredits(true);
		while (!okCredits)
		{
			yield return null;
		}
		R.get.audio.FadeOutAndStop("Credits", 0.75f);
		yield return new WaitForSeconds(0.75f);
		SceneManager.LoadSceneAsync("MainMenu");
	}

	/// <summary>
	/// This public hook releases the credits wait in PlayCutscene or AnimSkip, whichever is
	/// running.
	/// </summary>
	public void SetOkCredits()
	{
		okCredits = true;
	}
}
