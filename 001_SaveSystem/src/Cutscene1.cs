/*
 * Plays the opening sequence as a coroutine. Init looks up six title texts under Intro, fills
 * three of them from the text manager and hides all six. PlayCutscene then fades the titles in two
 * groups over the overlay, starts the video, and fades to black near its end. Finally it loads the
 * next scene. Along the way it sets okToStop once the video runs and tooLateToStop before the
 * outro.
 */
using DG.Tweening;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cutscene1 : Cutscene
{
	private TextMeshPro intro1;

	private TextMeshPro intro11;

	private TextMeshPro intro2;

	private TextMeshPro intro21;

	private TextMeshPro intro22;

	private TextMeshPro intro23;

	public override void Init()
	{
		intro1 = GameObject.Find("Intro/Intro1").GetComponent<TextMeshPro>();
		intro11 = GameObject.Find("Intro/Intro11").GetComponent<TextMeshPro>();
		intro2 = GameObject.Find("Intro/Intro2").GetComponent<TextMeshPro>();
		intro21 = GameObject.Find("Intro/Intro21").GetComponent<TextMeshPro>();
		intro22 = GameObject.Find("Intro/Intro22").GetComponent<TextMeshPro>();
		intro23 = GameObject.Find("Intro/Intro23").GetComponent<TextMeshPro>();
		intro11.text = R.get.textManager.GetText("Cutscene_Intro1");
		intro2.text = R.get.textManager.GetText("Cutscene_Intro2");
		intro22.text = R.get.textManager.GetText("Cutscene_Intro3");
		// Alpha starts at 0 and the renderers start off, so the DOFade calls in PlayCutscene fade
		// up from transparent instead of popping in. intro1, intro21 and intro23 keep the text set
		// in the scene.
		intro1.alpha = 0f;
		intro11.alpha = 0f;
		intro2.alpha = 0f;
		intro21.alpha = 0f;
		intro22.alpha = 0f;
		intro23.alpha = 0f;
		intro1.enabled = false;
		intro11.enabled = false;
		intro2.enabled = false;
		intro21.enabled = false;
		intro22.enabled = false;
		intro23.enabled = false;
		base.Init();
	}

	public override IEnumerator PlayCutscene()
	{
		R.get.ui.SetOverlayBlack(false);
		yield return new WaitForSeconds(0.15f);
		R.get.audio.FadeIn("Cutscene", 1f);
		yield return new WaitForSeconds(1.15f);
		// Each text is enabled just before its fade, since a disabled renderer stays invisible
		// even at full alpha.
		intro1.enabled = true;
		intro11.enabled = true;
		intro1.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		intro11.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		// After the 0.15 s fade, the titles stay fully shown for about 2.75 s.
		yield return new WaitForSeconds(2.9f);
		intro1.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		intro11.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		yield return new WaitForSeconds(1.6f);
		intro2.enabled = true;
		intro21.enabled = true;
		intro22.enabled = true;
		intro23.enabled = true;
		intro2.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		intro21.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		intro22.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		intro23.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
		yield return new WaitForSeconds(2.9f);
		intro2.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		intro21.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		intro22.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		intro23.DOFade(0f, 0.15f).SetEase(Ease.OutQuad);
		R.get.audio.FadeOutAndStop("Wind", 1.5f);
		yield return new WaitForSeconds(2f);
		video.Play();
		yield return new WaitForSeconds(0.25f);
		R.get.ui.HideOverlay(false, 2.2f);
		okToStop = true;
		// The skip window opens once the video plays. It closes 0.8 s before the duration elapses,
		// so a skip can't overlap the fade to black that follows.
		yield return new WaitForSeconds(duration - 0.8f);
		tooLateToStop = true;
		R.get.ui.HideButtonSkip();
		R.get.audio.FadeOutAndStop("Cutscene", 0.75f);
		R.get.ui.SetOverlayBlack(true);
		R.get.ui.ShowOverlay(true, 2.5f);
		yield return new WaitForSeconds(2.6f);
		// ID picks the scene to load: 3 loads "Level 3", while 7 returns to MainMenu.
		if (ID != 7)
		{
			SceneManager.LoadSceneAsync("Level " + ID);
		}
		else
		{
			SceneManager.LoadSceneAsync("MainMenu");
		}
	}
}
