/*
 * Shows a focus window of sprites, texts and clickable actions found under the child named Cont,
 * and routes action clicks back to the owning interactive object. Init gathers the components,
 * derives an ID from the object name, hides everything and records scales. Show fades everything
 * in, grows the window and plays a sound, then enables the actions and, if asked, the quit button.
 * Hide fades out, and the renderers are turned off only once the fade ends. Both paths set the
 * shared ui.onFocus flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class Focus : MonoBehaviour
{
    private InteractiveObject parentObject;

    // Sprites
    protected List<SpriteRenderer> listSprites;
    protected List<Vector3> listSpritesBaseScale;

    // Actions
    protected List<ActionFocus> listActions;

    // Texts
    protected List<TextMeshPro> listTexts;
    protected List<Vector3> listTextsBaseScale;

    // Buttons
    protected UIButton buttonQuit;

    // Other
    protected Vector3 baseScale;
    /// <summary>
    /// The object name up to the first '(': "Letter(Clone)" gives "Letter". It keys both the
    /// opening sound and the text lookups.
    /// </summary>
    private string ID;

    //----------------------------------------------------------------------------------------

    public virtual void Init(InteractiveObject _parentObject)
    {
        parentObject = _parentObject;

        // Get the cont
        var cont = transform.Find("Cont");

        // Get our sprites
        listSprites = new List<SpriteRenderer>();
        listSprites.AddRange(cont.GetComponentsInChildren<SpriteRenderer>());

        // Get our text
        listTexts = new List<TextMeshPro>();
        listTexts.AddRange(cont.GetComponentsInChildren<TextMeshPro>());

        // Get Actions
        listActions = new List<ActionFocus>();
        listActions.AddRange(cont.GetComponentsInChildren<ActionFocus>());
        foreach (var action in listActions)
        {
            action.Init();
            action.Setup(this);
        }

        // Get Buttons
        buttonQuit = transform.Find("ButtonQuit").GetComponent<UIButton>();
        buttonQuit.Init();

        // Set variables
        ID = transform.name.Split('(')[0];
        // Leaves sprites and texts disabled, actions deactivated and ui.onFocus false until Show
        // is called.
        HideInstant();
        SetOnResolution();

        listSpritesBaseScale = new List<Vector3>();
        listTextsBaseScale = new List<Vector3>();

        foreach (var sprite in listSprites)
        {
            listSpritesBaseScale.Add(sprite.transform.localScale);
        }

        for(int i=0;i<listTexts.Count;i++)
        {
            listTextsBaseScale.Add(listTexts[i].transform.localScale);
        }

        // Show animates back to this scale, so it has to be captured before any Show shrinks the
        // transform.
        baseScale = transform.localScale;
    }

    public void SetOnResolution()
    {
        // Position Close Button
        buttonQuit.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, buttonQuit.transform.localPosition.y, buttonQuit.transform.localPosition.z);
    }

    //----------------------------------------------------------------------------------------

    public virtual void Show(bool canQuit = false)
    {
        // Start coroutine animation
        StartCoroutine(AnimShow(canQuit));
    }

    // In case we don't have an unique sounds
    IEnumerator AnimShow(bool canQuit = false)
    {
        // We announce the focus window opened
        R.get.ui.onFocus = true;

        SetOnResolution();

        yield return new WaitForSeconds(0.1f);

        // Play returns false when nothing answers to ID, and the shared opening sound plays
        // instead.
        if (!R.get.audio.Play(ID))
        {
            R.get.audio.Play("OpenFocusBase");
        }

        // Alpha
        for (int i = 0;i<listSprites.Count;i++)
        {
            listSprites[i].enabled = true;
            // Every sprite is enabled at alpha 0, but sprites named Glow are not faded in and stay
            // transparent here.
            U.SetAlpha(listSprites[i], 0);
            if(listSprites[i].transform.name != "Glow")
            {
                listSprites[i].DOFade(1, 0.15f).SetEase(Ease.OutQuad);
            }
        }
        for (int i = 0; i < listTexts.Count; i++)
        {
            // We load the text
            listTexts[i].text = R.get.textManager.GetFocus("Level" + R.get.level.ID.ToString() + "_" + R.get.level.currentScene.name + "_" + ID + "+" + i.ToString());
            listTexts[i].enabled = true;
            listTexts[i].alpha = 0;
            listTexts[i].DOFade(1, 0.15f).SetEase(Ease.OutQuad);
        }

        // Scale
        transform.localScale = baseScale * 0.875f;
        transform.DOScale(baseScale, 0.35f).SetEase(Ease.OutBack);
        yield return new WaitForSeconds(0.35f);

        // Actions become active only after the 0.35 s scale tween has finished.
        foreach (var action in listActions)
        {
            action.Activate();
        }

        if(canQuit) { ShowQuit(); }
    }

    public virtual void HideInstant()
    {
        // We announce the focus window closed
        R.get.ui.onFocus = false;

        // Remove
        foreach (var sprite in listSprites)
        {
            sprite.enabled = false;
        }
        foreach (var text in listTexts)
        {
            text.enabled = false;
        }
        foreach (var action in listActions)
        {
            action.Deactivate();
        }

        buttonQuit.HideInstant();
    }

    //----------------------------------------------------------------------------------------

    public virtual void Hide()
    {
        // Start coroutine animation
        StartCoroutine(AnimHide());
    }

    /// <summary>
    /// ui.onFocus drops at once, but renderers are disabled only after the 0.15 s wait that matches
    /// the fade length.
    /// </summary>
    IEnumerator AnimHide()
    {
        // We announce the focus window closed
        R.get.ui.onFocus = false;

        // Remove
        foreach (var sprite in listSprites)
        {
            sprite.DOFade(0, 0.15f).SetEase(Ease.InQuad);
        }
        foreach (var text in listTexts)
        {
            text.DOFade(0, 0.15f).SetEase(Ease.InQuad);
        }
        foreach (var action in listActions)
        {
            action.Deactivate();
        }

        buttonQuit.Hide();

        yield return new WaitForSeconds(0.15f);

        foreach (var sprite in listSprites)
        {
            sprite.enabled = false;
        }
        foreach (var text in listTexts)
        {
            text.enabled = false;
        }
    }

    //----------------------------------------------------------------------------------------

    public void ShowQuit()
    {
        buttonQuit.Show();
    }
    public void HideQuit()
    {
        buttonQuit.Hide();
    }

    public void DeactivateActionColliders()
    {
        foreach (var action in listActions)
        {
            action.DeactivateCollider();
        }
    }

    public void DeactivateActions()
    {
        foreach (var action in listActions)
        {
            action.Deactivate();
        }
    }

    public void ActivateAllActions()
    {
        foreach (var action in listActions)
        {
            action.Activate();
        }
    }

    public void ActivateAllActionColliders()
    {
        foreach (var action in listActions)
        {
            action.ActivateCollider();
        }
    }

    //----------------------------------------------------------------------------------------

    /// <summary>
    /// Brings a clicked page to the front; only the focuses made of pages have any.
    /// </summary>
    public virtual void ClickPage(FocusCarnetPage_1 pageClick)
    {
    }

    public void ActionFromFocus(string idActionFocus)
    {
        // All colliders go off before the parent handles the action, so nothing else in this focus
        // fires meanwhile. ActivateAllActionColliders restores them.
        DeactivateActionColliders();

        parentObject.ActionFromFocus(idActionFocus);
    }

    //----------------------------------------------------------------------------------------

    public void DeactivateAction(string actionID)
    {
        // Every action with a matching actionID is affected, and an unknown ID changes nothing.
        foreach (var action in listActions)
        {
            if (action.actionID == actionID)
            {
                action.Deactivate();
            }
        }
    }

    public void ActivateAction(string actionID)
    {
        foreach (var action in listActions)
        {
            if (action.actionID == actionID)
            {
                action.Activate();
            }
        }
    }

    //----------------------------------------------------------------------------------------

    public void ButtonQuitFocus()
    {
        // Closing goes through the UI manager rather than calling Hide here.
        R.get.ui.ButtonCloseFocus();
    }
}
