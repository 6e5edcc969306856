/*
 * Full-screen objective menu showing the constellation over a dimmed starry background. Init finds
 * the child renderers, collider and quit button and leaves them hidden; Setup reparents the
 * constellation under the menu. Show and Hide start coroutines that switch UI, post-processing,
 * scene lights, fog, camera colour and audio in a fixed order with 0.2 s waits between stages.
 * AnimHide ends with Reset, so the next AnimShow starts from the same hidden state.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ObjectiveMenu : MonoBehaviour
{
	Constellation constellation;
	SpriteRenderer background;
	ParticleSystem stars;
	SpriteRenderer gradient;

	[HideInInspector] public bool isOn;

	BoxCollider col;
	
	UIButton buttonQuit;

	public void Init()
	{
		background = transform.Find("Background").GetComponent<SpriteRenderer>();
		gradient = transform.Find("Background/Gradient").GetComponent<SpriteRenderer>();
		stars = transform.Find("Background/Stars").GetComponent<ParticleSystem>();
		col = background.transform.GetComponent<BoxCollider>();
		buttonQuit = transform.Find("ButtonQuit").GetComponent<UIButton>(); buttonQuit.Init();
		Reset();
	}

    private void Reset()
    {
		background.enabled = false;
		// Zeroing alpha makes AnimShow's fades always start from transparent.
		U.SetAlpha(background, 0f);
		col.enabled = false;
		buttonQuit.HideInstant();
		gradient.enabled = false;
		U.SetAlpha(gradient, 0f);
		stars.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }

    public void SetOnResolution(){
		// Only x follows the UI's top-right reference; y and z keep their values.
		buttonQuit.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, buttonQuit.transform.localPosition.y, buttonQuit.transform.localPosition.z);
	}

	public void Setup(Constellation _constellation)
	{
		constellation = _constellation;
		// A zero local offset under the menu makes the constellation move and show with it.
		constellation.transform.parent = transform;
		constellation.transform.localPosition = Vector3.zero;
	}

	public void Show()
	{
		// Set before the coroutine, so Hide called during the opening animation still starts
		// AnimHide.
		isOn = true;
		StartCoroutine(AnimShow());
	}

	IEnumerator AnimShow()
	{
		//UI + postprocess
		R.get.ui.HideAllPersoNotif();
		R.get.ui.buttonObj.SetNotif(false);
		R.get.postProcess.ShowPostUI();
		R.get.level.currentScene.HideLights();

		//Sound
		R.get.audio.EnterObjectiveMenu();

		background.enabled = true;
		background.DOFade(0.775f, 0.4f).SetEase(Ease.OutQuad);
		R.get.cameraManager.cameraMain.DOColor(U.HexToColor("262B44"), 0.3f).SetEase(Ease.InOutQuad);
		R.get.level.currentScene.fog.SetOnMindMode();
		R.get.level.currentScene.OnEnterMindMode();
		yield return new WaitForSeconds(0.2f);
		stars.Play();
		yield return new WaitForSeconds(0.2f);
		gradient.enabled = true;
		gradient.DOFade(0.32f, 0.2f).SetEase(Ease.OutQuad);
		// The collider turns on only once the background is mostly in, and AnimHide turns it off
		// first.
		col.enabled = true;
		constellation.Show();
		yield return new WaitForSeconds(0.2f);
		buttonQuit.Show();
	}

	public void Hide()
	{
		if (isOn)
		{
			StartCoroutine(AnimHide());
		}
	}

	IEnumerator AnimHide()
	{
		// Cleared at once so a second Hide during the wait does nothing.
		isOn = false;
		R.get.postProcess.HidePostUI();
		R.get.level.currentScene.OnExitMindMode();

		R.get.audio.QuitObjectiveMenu();

		col.enabled = false;
		buttonQuit.Hide();
		constellation.Hide();
		background.DOFade(0f, 0.3f).SetEase(Ease.OutQuad);
		gradient.DOFade(0f, 0.3f).SetEase(Ease.OutQuad);
		stars.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
		R.get.level.currentScene.fog.HideMindMode();
		R.get.cameraManager.TweenCamColorToNormal();
		yield return new WaitForSeconds(0.2f);
		R.get.level.currentScene.ShowLights();
		R.get.ui.tuto.Show();
		// Reset disables the renderers at 0.2 s, before the 0.3 s fades end, so they vanish at
		// that point.
		Reset();
    }
}
