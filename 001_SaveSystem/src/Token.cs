/*
 * Drives one clickable token in a 3D scene: its background, icon, name label and the label's
 * backing plate (the cartel). Init caches the child renderers, loads the label text and leaves the
 * token hidden with its collider off. The Show, ShowShard and dummy variants then recolour and
 * fade it in, optionally cropping it to one shard mask. A click that starts and ends on the token
 * without the pointer drifting resolves it through the owning character. GetTokenState copies its
 * save-relevant flags into a SaveSystem.TokenState.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class Token : MonoBehaviour
{
    public bool unlocked;

    [HideInInspector]
    public bool hasBeenUnlocked;

    [HideInInspector]
    public bool completed;

    [HideInInspector]
    public bool active;

    [HideInInspector]
    public bool cross;
    [HideInInspector]
    public string baseScene;

    private SpriteRenderer background;
    private SpriteRenderer cartelName;
    private SpriteRenderer image;
    private Collider col;
    private InteractiveCharacter character;

    [HideInInspector]
    private bool fromGlobal;

    [HideInInspector]
    public bool fromInventory;

    [HideInInspector]
    public bool fromChoice;

    [HideInInspector]
    public TextMeshPro textName;

    [HideInInspector]
    public string lineID;

    private Vector2 mouseDownPosition;
    private bool okClick;
    private string textID;

    [HideInInspector]
    public float baseScale;

    public int shards;

    [HideInInspector]
    public List<bool> listShards;

    [HideInInspector]
    public List<SpriteMask> listShardMasks;

    [HideInInspector]
    public int totalShard;

    [HideInInspector]
    public bool hasShard;

    private SortingGroup sortingGroup;

    [HideInInspector]
    public bool seen;

    [HideInInspector]
    public string scene;

    [HideInInspector]
    public bool hasBeenClicked;

    /// <summary>
    /// Must run before any other method, since every later call uses the cached components.
    /// _character is only needed for tokens that can be clicked, because OnMouseUp calls
    /// character.ResolveToken and the field stays null if nothing was passed.
    /// </summary>
    public void Init(InteractiveCharacter _character=null)
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        image = transform.Find("Icon").GetComponent<SpriteRenderer>();
        textName = transform.Find("TextName").GetComponent<TextMeshPro>();
        cartelName = transform.Find("CartelName").GetComponent<SpriteRenderer>();
        col = GetComponent<Collider>();
        sortingGroup = GetComponent<SortingGroup>();
        if (_character != null)
        {
            character = _character;
        }

        // Text key from level ID and object name, e.g. level 3 and object "TokenFlame" give
        // "Level3_TokenFlame".
        textID = "Level" + R.get.level.ID.ToString() + "_" + transform.name;
        textName.text = R.get.textManager.GetText(textID);
        textName.alpha = 0.0f;

        // Always three flags, so totalShard must stay at 3 or less for IsComplete and UnlockShard
        // to stay in range.
        listShards = new List<bool>();
        listShards.Add(false);
        listShards.Add(false);
        listShards.Add(false);
        listShardMasks = new List<SpriteMask>();
        listShardMasks.AddRange(transform.GetComponentsInChildren<SpriteMask>());

        lineID = "";

        // Only the x scale is kept; hover tweens scale all axes from this one value.
        baseScale = transform.localScale.x;

        HideInstant();
    }

    public void Unlock()
    {
        unlocked = true;
        hasBeenUnlocked = true;
    }

    public void UnlockShard(int shardID)
    {
        hasShard = true;
        listShards[shardID] = true;
    }

    /// <summary>
    /// Clears unlocked but marks the token completed, so a locked token differs from one that was
    /// never unlocked.
    /// </summary>
    public void Lock()
    {
        unlocked = false;
        completed = true;
    }

    public void HideInstant()
    {
        active = false;

        U.SetAlpha(background, 0.0f);
        U.SetAlpha(image, 0.0f);
        U.SetAlpha(cartelName, 0.0f);

        textName.alpha = 0.0f;

        Deactivate();
    }

    /// <summary>
    /// The collider goes off at once rather than after the fade, so the token can't be clicked
    /// while it fades out. The label fades slightly faster than the sprites.
    /// </summary>
    public void Hide()
    {
        active = false;
        background.DOFade(0.0f, 0.15f).SetEase(Ease.InQuad);
        image.DOFade(0.0f, 0.15f).SetEase(Ease.InQuad);
        cartelName.DOFade(0.0f, 0.15f).SetEase(Ease.InQuad);
        textName.DOFade(0.0f, 0.1f).SetEase(Ease.InQuad);
        Deactivate();
    }

    public void ShowAsDummy()
    {
        Show(true);
    }

    /// <summary>
    /// With isDummy the token is drawn the same way but its collider stays off, so it can't be
    /// clicked.
    /// </summary>
    public void Show(bool isDummy = false)
    {
        active = true;
        // A shard shown before left "???" as the label; the whole token shows its name.
        textName.text = R.get.textManager.GetText(textID);

        // Cross tokens take their colours from baseScene, TokenFlame stays white, and all others
        // use scene. Seen tokens use the "2" and "Icon" colour variants.
        if (cross)
        {
            if (!seen)
            {
                background.color = Color.white;
                image.color = R.get.ui.GetMainColor(baseScene);
                textName.color = R.get.ui.GetMainColor(baseScene);
            }
            else
            {
                background.color = Color.white;
                image.color = R.get.ui.GetMainColor(baseScene + "Icon");
                textName.color = R.get.ui.GetMainColor(baseScene + "Icon");
            }
        }
        else if (name == "TokenFlame")
        {
            if (!seen)
            {
                image.color = Color.white;
                textName.color = Color.white;
            }
            else
            {
                image.color = Color.white;
                textName.color = Color.white;
            }
        }
        else
        {
            if (!seen)
            {
                background.color = R.get.ui.GetMainColor(scene);
                image.color = Color.white;
                textName.color = R.get.ui.GetMainColor(scene);
            }
            else
            {
                background.color = R.get.ui.GetMainColor(scene + "2");
                image.color = R.get.ui.GetMainColor(scene + "Icon");
                textName.color = R.get.ui.GetMainColor(scene + "Icon");
            }
        }

        // With mask interaction off, the whole sprite shows whatever masks remain enabled.
        background.maskInteraction = SpriteMaskInteraction.None;
        image.maskInteraction = SpriteMaskInteraction.None;

        for (int i = 0; i < totalShard; i++)
        {
            listShardMasks[i].enabled = false;
        }

        // Resized after the label text is set above, so the plate fits the current name.
        AutosizeCartel();

        U.SetAlpha(background, 0.0f);
        U.SetAlpha(image, 0.0f);
        U.SetAlpha(cartelName, 0.0f);

        textName.alpha = 0.0f;

        // A token already seen fades in dimmer (icon 0.55, label 0.45) than a new one, which
        // reaches full opacity.
        if (!seen)
        {
            image.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);
            textName.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad).SetDelay(0.1f);
        }
        else
        {
            image.DOFade(0.55f, 0.25f).SetEase(Ease.InQuad);
            textName.DOFade(0.45f, 0.25f).SetEase(Ease.InQuad).SetDelay(0.1f);
        }

        background.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);
        cartelName.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);

        if (!isDummy)
        {
            Activate();
        }
    }

    /// <summary>
    /// Shows the token all white with no tween, label hidden and collider unchanged.
    /// </summary>
    public void ShowAsDummyWhiteInstant()
    {
        active = true;

        background.color = Color.white;
        image.color = Color.white;

        background.maskInteraction = SpriteMaskInteraction.None;
        image.maskInteraction = SpriteMaskInteraction.None;

        for (int i = 0; i < totalShard; i++)
        {
            listShardMasks[i].enabled = false;
        }

        AutosizeCartel();

        U.SetAlpha(background, 1.0f);
        U.SetAlpha(image, 1.0f);
        U.SetAlpha(cartelName, 0.0f);

        textName.alpha = 0.0f;
    }

    /// <summary>
    /// Retints the background and label without touching the icon or the collider.
    /// </summary>
    public void FadeToColor()
    {
        active = true;

        if (cross)
        {
            background.DOColor(Color.white, 0.15f).SetEase(Ease.OutQuad);
            textName.DOColor(R.get.ui.GetMainColor(baseScene), 0.15f).SetEase(Ease.OutQuad);
        }
        else if (name == "TokenFlame")
        {
            background.DOColor(Color.white, 0.15f).SetEase(Ease.OutQuad);
            textName.DOColor(Color.white, 0.15f).SetEase(Ease.OutQuad);
        }
        else
        {
            background.DOColor(R.get.ui.GetMainColor(scene), 0.15f).SetEase(Ease.OutQuad);
            textName.DOColor(R.get.ui.GetMainColor(scene), 0.15f).SetEase(Ease.OutQuad);
        }

        background.DOFade(1.0f, 0.15f).SetEase(Ease.InQuad);
        cartelName.DOFade(1.0f, 0.15f).SetEase(Ease.InQuad);
    }

    public void ShowAsDummyShard(int shardID, bool noName=false)
    {
        ShowShard(shardID, noName);
    }

    public void ShowShard(int shardID, bool noName)
    {
        active = true;

        if (name == "TokenFlame")
        {
            background.color = Color.white;
            image.color = Color.white;
            textName.color = Color.white;
            textName.text = "???";
        }
        else
        {
            background.color = R.get.ui.GetMainColor(scene);
            image.color = Color.white;
            textName.color = R.get.ui.GetMainColor(scene);
            textName.text = "???";
        }

        // Mask indices depend on the layout. With totalShard 3, shard 1 uses mask 3 (1 + 2); with
        // 2 or fewer shards the index is used as given.
        if (totalShard > 2)
        {
            shardID += 2;
        }

        background.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        image.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;

        // Every mask is disabled first, so exactly one shard shows.
        for (int i = 0; i < listShardMasks.Count; i++)
        {
            listShardMasks[i].enabled = false;
        }

        listShardMasks[shardID].enabled = true;

        AutosizeCartel();

        U.SetAlpha(background, 0.0f);
        U.SetAlpha(image, 0.0f);
        U.SetAlpha(cartelName, 0.0f);

        textName.alpha = 0.0f;

        background.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);
        image.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);

        // With noName the label and plate stay hidden and only the shard piece appears.
        if (!noName)
        {
            textName.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad).SetDelay(0.1f);
            cartelName.DOFade(1.0f, 0.25f).SetEase(Ease.InQuad);
        }
    }

    /// <summary>
    /// Checks only the first totalShard flags; with totalShard 0 it returns true.
    /// </summary>
    public bool IsComplete()
    {
        for (int i = 0; i < totalShard; i++)
        {
            if (!listShards[i])
            {
                return false;
            }
        }

        return true;
    }

    public void ShowAsDummyFromShard()
    {
        StartCoroutine(AnimShowAsDummyFromShard());
    }

    /// <summary>
    /// Reveals the shards one by one. With totalShard 3 the offset is 2, so masks 2, 3 and 4 turn
    /// on at about 0.1 s, 0.32 s and 0.54 s, then the scale tween starts near 0.81 s.
    /// </summary>
    private IEnumerator AnimShowAsDummyFromShard()
    {
        active = true;

        background.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
        image.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;

        U.SetAlpha(background, 1.0f);
        U.SetAlpha(image, 1.0f);

        int offset = 0;

        if (totalShard > 2)
        {
            offset = 2;
        }

        for (int i = 0; i < listShardMasks.Count; i++)
        {
            listShardMasks[i].enabled = false;
        }

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < totalShard; i++)
        {
            listShardMasks[i + offset].enabled = true;
            yield return new WaitForSeconds(0.22f);
        }

        yield return new WaitForSeconds(0.05f);

        // Targets an absolute scale of 1.15, not a multiple of baseScale.
        transform.DOScale(1.15f, 0.4f).SetEase(Ease.OutBack);
    }

    public void TweenToWhite()
    {
        background.DOColor(Color.white, 0.3f).SetEase(Ease.InQuad);
    }

    /// <summary>
    /// okClick is set even outside the LEVEL state. Only notifying the interaction manager depends
    /// on that state.
    /// </summary>
    public void OnMouseDown()
    {
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }
        
        okClick = true;

        mouseDownPosition = Input.mousePosition;
    }

    /// <summary>
    /// A click counts only if it started on this token and wasn't cancelled by dragging in Update.
    /// fromInventory tokens and a mind mode that refuses token clicks are ignored.
    /// </summary>
    public void OnMouseUp()
    {
        if (!fromInventory && okClick && R.get.ui.mindMode.okClickToken)
        {
            R.get.audio.Play("ClickToken");
            Deactivate();
            // Kills the hover scale tweens tagged with this id. hasBeenClicked then keeps enter
            // and exit from scaling it again.
            DOTween.Kill(this);
            hasBeenClicked = true;
            MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Light);
            character.ResolveToken(this);
        }

        // Cleared on every release, so a later release without a fresh press on the token does
        // nothing.
        okClick = false;
    }

    public void Deactivate()
    {
        col.enabled = false;
    }

    public void Activate()
    {
        col.enabled = true;
    }

    protected void OnMouseOver()
    {
        R.get.SetCursorClick();
    }

    protected void OnMouseEnter()
    {
        // Any running hover tween is killed before a new one starts, so enter and exit never fight
        // over the scale. The id is this token, so other tokens' hover tweens run on.
        DOTween.Kill(this);
        if (!hasBeenClicked)
        {
            transform.DOScale(baseScale * 1.05f, 0.2f).SetEase(Ease.OutQuad).SetId(this);
        }
    }

    protected void OnMouseExit()
    {
        R.get.SetCursorBase();
        DOTween.Kill(this);
        if (!hasBeenClicked)
        {
            transform.DOScale(baseScale, 0.15f).SetEase(Ease.OutQuad).SetId(this);
        }
    }

    public void SetOnLayer(string layer)
    {
        // Passing true includes inactive children, so hidden parts change layer too.
        foreach (Transform t in gameObject.GetComponentsInChildren<Transform>(true)) t.gameObject.layer = LayerMask.NameToLayer(layer);
    }

    private void Update()
    {
        if(active)
        {
            // Aims forward at the point mirrored away from the camera, so the sprite faces the
            // camera. With the token at the origin and the camera at (0,0,-10), the target is
            // (0,0,10).
            transform.LookAt(2 * transform.position - R.get.cameraManager.cameraPerspective.transform.position);
            if (okClick)
            {
                // A pointer drift over 10 pixels since the press cancels the click. This is
                // checked only while the token is active.
                if (Vector3.Distance(mouseDownPosition, Input.mousePosition) > 10.0f)
                {
                    okClick = false;
                }
            }
        }
    }

    public void SetSortingLayer(string newLayer)
    {
        sortingGroup.sortingLayerName = newLayer;
    }

    public void ResetSortingLayer()
    {
        sortingGroup.sortingLayerName = "Default";
    }

    public void AutosizeCartel()
    {
        // The mesh is rebuilt first so the rendered width reflects text set this frame.
        textName.ForceMeshUpdate();
        float textWidth = textName.GetRenderedValues().x;
        // Adds 0.75 padding and keeps the height, e.g. a text width of 2.0 gives a plate 2.75
        // wide.
        cartelName.size = new Vector3(textWidth + 0.75f, cartelName.size.y);
    }

    /// <summary>
    /// Shard progress, seen and scene aren't stored here. The GameObject name is stored alongside
    /// the flags.
    /// </summary>
    public SaveSystem.TokenState GetTokenState()
    {
        var t = new SaveSystem.TokenState();
        t.unlocked = this.unlocked;
        t.hasBeenUnlocked = this.hasBeenUnlocked;
        t.completed = this.completed;
        t.cross = this.cross;
        t.baseScene = this.baseScene;
        t.name = this.gameObject.name;
        t.hasBeenClicked = this.hasBeenClicked;
        return t;
    }
}
