/*
 * A ScaleButton that reads its label from the text manager using its first text ID, then stretches
 * its background sprite and collider to fit that label. The label is refreshed on Show and
 * ShowSlow and, while the button is enabled, whenever the language settings change.
 */
using UnityEngine;

public class ButtonWishlist : ScaleButton
{
    public override void Init()
    {
        base.Init();

    }

    private void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable means a disabled button receives
        // no language updates.
        SettingsManager.LanguageSettingsChangedEvent += OnLanguageSettingsChanged;
    }

    private void OnDisable()
    {
        SettingsManager.LanguageSettingsChangedEvent -= OnLanguageSettingsChanged;
    }

    private void OnLanguageSettingsChanged()
    {
        if (texts.Count == 0 || texts[0] == null)
        {
            return;
        }

        texts[0].text = R.get.textManager.GetText(textID[0]);
        AutosizeCartel();
    }

    public override void Show()
    {
        if (textID != null && textID.Count > 0) texts[0].text = R.get.textManager.GetText(textID[0]);
        AutosizeCartel();
        base.Show();
    }

    public override void ShowSlow()
    {
        if (textID != null && textID.Count > 0) texts[0].text = R.get.textManager.GetText(textID[0]);
        AutosizeCartel();
        base.ShowSlow();
    }

    public void AutosizeCartel()
    {
        if (textID == null || textID.Count == 0 || textID[0] == null) return;
        // The text is enabled before its mesh is rebuilt and its rendered width is measured.
        texts[0].enabled = true;

        texts[0].ForceMeshUpdate();
        var width = texts[0].GetRenderedValues().x;

        // Example: a rendered width of 4 gives a sprite width of 6.9; the text's x becomes -3.45 +
        // 1.9 = -1.55; the collider becomes 0.9 times the sprite size.
        sprites[0].size = new Vector3(width + 2.9f, sprites[0].size.y);
        var textX = -sprites[0].size.x / 2 + 1.9f;
        
        texts[0].transform.localPosition = new Vector3(textX, texts[0].transform.localPosition.y,
            texts[0].transform.localPosition.z);

        col.size = sprites[0].size * 0.9f;
    }
}
