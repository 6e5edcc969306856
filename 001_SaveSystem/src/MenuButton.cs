/*
 * A menu entry that fills its label from the text manager, sizes its background and collider to
 * the rendered text, and animates fading and hover effects with DOTween. Init must run before
 * Show, ShowSlow or the mouse handlers, because it caches the components they use. Tweens carry an
 * id built from the transform name, so each show or hover kills earlier tweens before starting new
 * ones.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;


public class MenuButton : UIButton {

	TextMeshPro text;

	SpriteRenderer background;

	Color textBaseColor;

	[HideInInspector]
	public float textWidth;

	int numberTextID;

	public override void OnLanguageSettingsEvent() {

		for (int i = 0; i < texts.Count; i++) {
			if (textID != null && textID.Count > i) {
				// Only labels that have a matching textID entry are updated; the rest keep their
				// text.
				texts[i].text = R.get.textManager.GetText(textID[i]);
			}
		}

		AutosizeCartel();
	}

	public override void Init() {
		base.Init();

		numberTextID = 0;

		text = transform.Find("Text").GetComponent<TextMeshPro>();

		background = transform.Find("Background").GetComponent<SpriteRenderer>();
		// The background starts invisible and only fades in on hover.
		background.SetAlpha(0f);

		// The alpha is forced to 1 so that later fades back to this colour end fully opaque.
		textBaseColor = text.color.WithAlpha(1f);
	}

	public override void Show() {

		if (textID != null && textID.Count > numberTextID) {
			text.text = R.get.textManager.GetText(textID[numberTextID]);
		}

		// Show resets the text to transparent before fading it in, whereas ShowSlow fades from the
		// current alpha.
		text.color = textBaseColor.WithAlpha(0f);

		AutosizeCartel();

		DOTween.Kill(transform.name + "ShowHideFade", false);
		DOTween.Kill(transform.name + "ShowHideFadeDummy", false);

		text.enabled = true;
		text.DOFade(1f, 0.15f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade").
			SetDelay(0.075f);

		col.enabled = true;

		active = true;
	}

	public override void ShowSlow() {

		if (textID != null && textID.Count > numberTextID) {
			text.text = R.get.textManager.GetText(textID[numberTextID]);
		}

		AutosizeCartel();

		DOTween.Kill(transform.name + "ShowHideFade", false);
		DOTween.Kill(transform.name + "ShowHideFadeDummy", false);

		text.enabled = true;
		text.DOFade(1f, 0.35f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade").
			SetDelay(0.075f);

		col.enabled = true;

		active = true;
	}

	protected override void OnMouseEnter() {
		base.OnMouseEnter();

		if (active) {

			DOTween.Kill(transform.name + "ShowHideFade", false);
			DOTween.Kill(transform.name + "ShowHideFadeDummy", false);

			background.enabled = true;
			// The background starts 10% larger and shrinks to normal size while fading in.
			background.transform.localScale = Vector3.one * 1.1f;
			background.transform.DOScale(1f, 0.175f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");
			background.DOFade(1f, 0.175f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");

			text.DOColor(Color.white, 0.175f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade"); ;
			
			if (R.get.state == GameState.MAINMENU) {
				R.get.audio.PlayOneShot("Clic2");
			}
		}
	}

	protected override void OnMouseExit() {
		base.OnMouseExit();

		if (active) {

			DOTween.Kill(transform.name + "ShowHideFade", false);

			background.transform.localScale = Vector3.one;
			background.DOFade(0f, 0.1f).SetEase(Ease.InQuad).SetId(transform.name + "ShowHideFade");

			text.DOColor(textBaseColor, 0.1f).SetEase(Ease.OutQuad).SetId(transform.name + "ShowHideFade"); ;
		}
	}

	public void AutosizeCartel() {
		text.enabled = true;
		text.ForceMeshUpdate();
		textWidth = text.GetRenderedValues(false).x;
		float height = text.GetRenderedValues(false).y;
		// A 4 × 0.5 text gives a 5.15 × 0.6 background and a 4.635 × 0.54 collider.
		background.size = new Vector3(textWidth + 1.15f, height + 0.1f);
		col.size = background.size * 0.9f;
	}

	/// <summary>
	/// This only stores the index; the label changes on the next Show or ShowSlow.
	/// </summary>
	public void SetTextID(int _textID) {
		numberTextID = _textID;
	}
}
