/*
 * Notification icon and label, shown and hidden by DOTween fades on the icon. All its tweens share
 * an id made from the object name, so Show and Hide first kill the running ones. SetVisible and
 * SetInvisible track a visible flag so repeated calls don't restart the animation. Init must run
 * first to find the Sprite and Text children.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class Notif : MonoBehaviour
{
	SpriteRenderer icon;
	bool visible;

	TextMeshPro text;
	[HideInInspector] public bool isPerso;

	public void Init()
	{
		icon = transform.Find("Sprite").GetComponent<SpriteRenderer>();
		text = transform.Find("Text").GetComponent<TextMeshPro>();
		text.text = transform.name;
	}

	public void Show()
	{
		// Killing without completing leaves a tween where it stopped, so alpha is reset to 0
		// before fading.
		DOTween.Kill("ShowHideNotifPerso" + transform.name, false);
		icon.enabled = true;

		if (isPerso)
		{
			U.SetAlpha(icon, 0f);
			icon.DOFade(1f, 0.25f).SetEase(Ease.OutQuad).SetId("ShowHideNotifPerso" + transform.name);
		} else {
			// Random delays of up to 0.175 s stagger notifications shown together, each dropping
			// from 0.7 units above.
			float delay = UnityEngine.Random.Range(0f, 0.175f);
			U.SetAlpha(icon, 0f);
			icon.transform.localPosition = new Vector3(0f, 0.7f, 0f);
			icon.DOFade(1f, 0.25f).SetEase(Ease.OutQuad).SetId("ShowHideNotifPerso" + transform.name).SetDelay(delay);
			icon.transform.DOLocalMove(Vector3.zero, 0.3f).SetEase(Ease.OutCubic).SetId("ShowHideNotifPerso" + transform.name).SetDelay(delay);
		}
	}

	public void Hide()
	{
		DOTween.Kill("ShowHideNotifPerso" + transform.name, false);
		if (isPerso)
		{
			icon.enabled = false;
			U.SetAlpha(icon, 0f);
		} else {
			// The renderer stays enabled after this fade, unlike the isPerso path.
			icon.DOFade(0f, 0.15f).SetEase(Ease.InQuad).SetId("ShowHideNotifPerso" + transform.name);
		}
		
		text.enabled = false;
	}

	public void HideInstant()
	{
		icon.enabled = false;
		U.SetAlpha(icon, 0f);
		text.enabled = false;
	}

	public void SetVisible()
	{
		if (!visible)
		{
			Show();
		}
		visible = true;
	}

	public void SetInvisible()
	{
		if (visible)
		{
			Hide();
		}
		visible = false;
  }
	
	public void SetInvisibleInstant()
	{
		if (visible)
		{
			HideInstant();
		}
		visible = false;
	}
}
