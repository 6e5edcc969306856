/*
 * Runs a mind-mode overlay for one character. Init caches child references and calls Reset. Show
 * starts AnimShow, which dims the scene, clones the character into a perspective layer with an
 * unlit texture, and splits the scene's unlocked tokens into one or two CircleMind rings; it then
 * brings in the name plate, hint and quit button in timed steps. Hide runs AnimHide, which
 * restores lights, audio, fog and camera colour, shows the original character again, destroys the
 * clone and ends in Reset. Close adds re-enabling of camera movement, scene change, actions and
 * HUD, and ClickOnToken animates one chosen token away.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MindMode : MonoBehaviour {

    // REFS //
    public Material unlitMat;
    /// <summary>
    /// circleToken holds the non-cross tokens; circleCross is only filled in the two-ring layout
    /// chosen in AnimShow.
    /// </summary>
    private CircleMind circleToken;
    private CircleMind circleCross;
    /// <summary>
    /// Holds the rings the current AnimShow set up, in order. Reset replaces it with an empty list,
    /// and ShowQuick and ShowPerspectiveContent act only on its entries.
    /// </summary>
    private List<CircleMind> listCircles;
    private SpriteRenderer background;
    private ParticleSystem stars;
    private SpriteRenderer gradient;
    [HideInInspector] public bool isOn;
    private BoxCollider col;
    private Transform persoHolder;
    private UIButton buttonQuit;
    /// <summary>
    /// currentPerso is the clone displayed in mind mode. currentBaseCharacter is the scene
    /// character it was copied from; it is hidden while the clone is up and shown again by
    /// AnimHide.
    /// </summary>
    private Transform currentPerso;
    private InteractiveCharacter currentBaseCharacter;
    [HideInInspector] public bool onActionToken;

    private TMPro.TextMeshPro persoName;
    private SpriteRenderer cartelName;

    private TMPro.TextMeshPro textNoToken;
    private SpriteRenderer cartelNoToken;
    /// <summary>
    /// Stays false until AnimShow or AnimShowQuick reach their quit-button step, and Reset sets it
    /// false again.
    /// </summary>
    [HideInInspector] public bool okClickToken;
    /// <summary>
    /// Kept so Hide can stop a show that is still running.
    /// </summary>
    private Coroutine showCoroutine;



    ///////////
    /// REF ///
    ///////////

    public void Init () {

        // Init must run before Show, Hide or Reset, since all of them use these cached references.
        circleToken = transform.Find("CircleToken").GetComponent<CircleMind>(); circleToken.Init(); 
        circleCross = transform.Find("CircleCross").GetComponent<CircleMind>(); circleCross.Init();
        listCircles = new List<CircleMind>();

        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        gradient = transform.Find("Background/Gradient").GetComponent<SpriteRenderer>();
        stars = transform.Find("Background/Stars").GetComponent<ParticleSystem>();
        col = background.transform.GetComponent<BoxCollider>();

        persoHolder = transform.Find("Perso");
        persoName = transform.Find("CartelName/TextName").GetComponent<TMPro.TextMeshPro>();
        cartelName = transform.Find("CartelName/CartelBack").GetComponent<SpriteRenderer>();
        textNoToken = transform.Find("CartelNoToken/Text").GetComponent<TMPro.TextMeshPro>();
        cartelNoToken = transform.Find("CartelNoToken/Cartel").GetComponent<SpriteRenderer>();

        buttonQuit = transform.Find("ButtonQuit").GetComponent<UIButton>(); buttonQuit.Init();

        okClickToken = false;

        // Leaves every element disabled at zero alpha, so the overlay starts hidden.
        Reset();

    }
    public void SetOnResolution () {
        // Only x follows the UI's top-right reference; y and z keep their current values.
        buttonQuit.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, buttonQuit.transform.localPosition.y, buttonQuit.transform.localPosition.z);
    }


    ////////////////
    /// SHOW/ HIDE /// 
    ////////////////

    public void Show (InteractiveCharacter character) {
        
        // Both flags are set before the coroutine starts, so other code sees mind mode as on from
        // this call.
        isOn = true;
        onActionToken = false;
        showCoroutine = StartCoroutine(AnimShow(character));
      
    }
    IEnumerator AnimShow (InteractiveCharacter character) {

        R.get.ui.HideAllPersoNotif();
        R.get.level.currentScene.HideLights();
        R.get.audio.EnterMindMode();
        R.get.ui.tuto.Hide();

        background.enabled = true; background.DOFade(0.55f, 0.40f).SetEase(Ease.OutQuad);
        R.get.postProcess.ShowPostMindMode();

        currentBaseCharacter = character;
        R.get.level.currentScene.fog.SetOnMindMode();
        R.get.cameraManager.cameraMain.DOColor(U.HexToColor("262B44"), 0.30f).SetEase(Ease.InOutQuad);

        // The clone takes the original's parent and local pose so its world position matches
        // before it is moved. It is then scaled to 2.5 and its collider is turned off.
        currentPerso = Instantiate(character).transform;
        currentPerso.parent = character.transform.parent;
        currentPerso.localPosition = character.transform.localPosition;
        currentPerso.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        currentPerso.localRotation = character.transform.localRotation;
        currentPerso.GetComponent<CapsuleCollider>().enabled = false;

        // Hides the hand "Holder" objects on the clone, and its shadow holder if one exists.
        currentPerso.GetChild(0).Find("skeleton/belly/belly 1/chest/l_arm/l_forearm/l_hand 1/l_fingers 1/Holder").gameObject.SetActive(false);
        currentPerso.GetChild(0).Find("skeleton/belly/belly 1/chest/r_arm/r_forearm/r_hand 1/r_fingers 1/Holder").gameObject.SetActive(false);
        if (currentPerso.Find("HolderShadow") != null) {
            currentPerso.Find("HolderShadow").gameObject.SetActive(false);
        }

        Renderer[] rendList = currentPerso.GetComponentsInChildren<Renderer>();
        // The texture comes from "_TextureA" on the first renderer of the original. Every renderer
        // on the clone gets unlitMat with that single texture.
        Material originalMaterial = character.transform.GetComponentInChildren<Renderer>().sharedMaterial;

        for (int i = 0; i < rendList.Length; i++) {
            rendList[i].material = unlitMat;
            rendList[i].material.mainTexture = originalMaterial.GetTexture("_TextureA");
        }

        currentBaseCharacter.Hide();

        currentPerso.parent = persoHolder.parent;
        // Passing true includes inactive children, so the whole clone hierarchy moves to the
        // UIPerspective layer.
        foreach(Transform child in currentPerso.GetComponentsInChildren<Transform>(true)) {
            child.gameObject.layer = LayerMask.NameToLayer("UIPerspective");
        }
        // Projects the clone to screen space with the main camera, then back into world space
        // through the perspective camera at a depth scaled by the plan's ortho size. For example,
        // orthoSize 3.42 gives depth 45 and 6.84 gives 90.
        Vector3 screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(currentPerso.position);
        screenPos.z = 45f * R.get.level.currentScene.currentPlan.orthoSize / 3.42f;
        Vector3 pos = R.get.cameraManager.cameraPerspective.ScreenToWorldPoint(screenPos);

        // The clone's forward and up vectors are expressed in the main camera's space and rebuilt
        // in the perspective camera's space. The clone then faces the perspective camera as the
        // original faced the main one.
        Vector3 screenRotF = R.get.cameraManager.cameraMain.transform.InverseTransformVector(currentPerso.forward);
        Vector3 screenRotU = R.get.cameraManager.cameraMain.transform.InverseTransformVector(currentPerso.up);
        currentPerso.rotation = Quaternion.LookRotation(R.get.cameraManager.cameraPerspective.transform.TransformVector(screenRotF), R.get.cameraManager.cameraPerspective.transform.TransformVector(screenRotU));

        currentPerso.transform.position = pos;

        // Over 0.7 s the clone glides into persoHolder's pose. Its animator starts in the
        // original's current state, so the pose carries over.
        currentPerso.transform.DORotate(persoHolder.rotation.eulerAngles, 0.70f, RotateMode.Fast).SetEase(Ease.InOutCubic);
        currentPerso.transform.DOMove(persoHolder.position, 0.70f).SetEase(Ease.InOutCubic);
        Animator animator = currentPerso.GetChild(0).GetComponent<Animator>();
        AnimatorStateInfo state = currentBaseCharacter.animator.GetCurrentAnimatorStateInfo(0);
        animator.Play(state.shortNameHash);


        // Splits the unlocked tokens into cross and non-cross lists. For example, unlocked [A,
        // B(cross), C] gives listUnlockedTokens [A, C] and listCrossTokens [B].
        List<Token> listUnlockedTokens = R.get.tokenManager.GetUnlockedTokenList(R.get.level.currentSceneID);
        List<Token> listCrossTokens = new List<Token>();

        foreach (Token t in listUnlockedTokens) {
            if (t.cross) listCrossTokens.Add(t);
        }

        foreach (Token t in listCrossTokens) {
            if (listUnlockedTokens.Contains(t)) listUnlockedTokens.Remove(t);
        }

        // Two rings are used only for an isOurson character with at least one cross token. In the
        // other branch the cross tokens are not placed on any ring.
        if (character.isOurson && listCrossTokens.Count > 0) {

            circleToken.gameObject.SetActive(true);
            // The trailing arguments are (0, 2) and (1, 2) in the two-ring layout and (0, 1) with
            // one ring.
            circleToken.Setup(character, listUnlockedTokens, 0, 2);
            circleToken.color = R.get.ui.GetMainColor(R.get.level.currentScene.name).WithAlpha(1f);
            listCircles.Add(circleToken);

            circleCross.gameObject.SetActive(true);
            circleCross.Setup(character, listCrossTokens, 1, 2);
            circleCross.color = Color.white.WithAlpha(1f);
            listCircles.Add(circleCross);

        } else {

            circleToken.gameObject.SetActive(true);
            circleToken.Setup(character, listUnlockedTokens, 0, 1);
            circleToken.color = R.get.ui.GetMainColor(R.get.level.currentScene.name).WithAlpha(1f);
            listCircles.Add(circleToken);

        }

        yield return new WaitForSeconds(0.1f);
        currentPerso.GetChild(0).GetComponent<Animator>().SetTrigger("SetOnMindMode");
        yield return new WaitForSeconds(0.1f);

        stars.Play();

        yield return new WaitForSeconds(0.2f);

        gradient.enabled = true; gradient.DOFade(0.25f, 0.2f).SetEase(Ease.OutQuad);

        col.enabled = true;

        // SHOW TOKEN //

        for (int i=0; i < listCircles.Count; i++) {
            listCircles[i].Show();
        }

        persoName.enabled = true;
        persoName.text = character.GetFullName();
        // ForceMeshUpdate makes GetRenderedValues reflect the new text. The plate width is the
        // text width plus 0.75, so a width of 3.0 gives 3.75.
        persoName.ForceMeshUpdate();
        persoName.GetRenderedValues();
        cartelName.size = new Vector3(persoName.GetRenderedValues().x + 0.75f, cartelName.size.y);

        cartelName.enabled = true; cartelName.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);
        persoName.enabled = true; persoName.DOFade(1f, 0.15f).SetEase(Ease.OutQuad);

        yield return new WaitForSeconds(0.2f);

        // The hint appears only when no non-cross token is unlocked and the level ID is not 6. It
        // fades in after a 1 s delay under the id that Reset kills.
        if (listUnlockedTokens.Count == 0 && R.get.level.ID != 6) {

            textNoToken.text = R.get.textManager.GetText("Tuto_Token");

            cartelNoToken.enabled = true; cartelNoToken.DOFade(1f, 0.45f).SetId("TweenShowNoToken").SetDelay(1f).SetEase(Ease.OutQuad);
            textNoToken.enabled = true; textNoToken.DOFade(1f, 0.45f).SetId("TweenShowNoToken").SetDelay(1f).SetEase(Ease.OutQuad);

        }

        // After this wait, 0.8 s of waits (0.1+0.1+0.2+0.2+0.2) have passed since AnimShow began.
        // Only then do okClickToken and the quit button turn on.
        yield return new WaitForSeconds(0.2f);

        // BUTTON QUIT //
        okClickToken = true;
        buttonQuit.Show();

        yield return new WaitForSeconds(0.35f);

        // Advances the tutorial only on level 1, and only from CHARACTER_OK.
        if (R.get.level.ID == 1 && R.get.ui.tuto.state == Tuto.CHARACTER_OK) R.get.ui.tuto.SetState(Tuto.MINDMODE_ON);

    }

    public void ShowQuick (InteractiveCharacter character) {

        isOn = true; 
        onActionToken = false;
        StartCoroutine(AnimShowQuick(character));

    }
    /// <summary>
    /// Uses the rings still in listCircles from the last AnimShow. Once a Reset has emptied the
    /// list, this loop does nothing.
    /// </summary>
    IEnumerator AnimShowQuick (InteractiveCharacter character) {

        for (int i=0; i < listCircles.Count; i++) {
            listCircles[i].SetupQuick(character);
            listCircles[i].ShowQuick();
        }

        yield return new WaitForSeconds(0.1f);

        buttonQuit.Show();
        okClickToken = true;

    }

    public void Hide () {
        // The isOn guard keeps a second Hide from running the exit steps twice; a show still
        // running is stopped, so it cannot bring the circles back once mind mode is off.
        if (isOn && showCoroutine != null) StopCoroutine(showCoroutine);
        if (isOn) StartCoroutine(AnimHide());
    }
    IEnumerator AnimHide () {

        // isOn is cleared here, at the start, so a second Hide returns early while this exit runs.
        R.get.postProcess.HidePostMindMode();
        R.get.level.currentScene.ShowLights();
        R.get.audio.QuitMindMode();
        onActionToken = false;
        isOn = false;

        circleToken.Hide(); circleCross.Hide();
        R.get.level.currentScene.OnExitMindMode();
        col.enabled = false;

        buttonQuit.Hide();

        cartelName.DOFade(0f, 0.15f).SetEase(Ease.InQuad); persoName.DOFade(0f, 0.1f).SetEase(Ease.InQuad);

        cartelNoToken.DOFade(0f, 0.15f).SetEase(Ease.InQuad); textNoToken.DOFade(0f, 0.1f).SetEase(Ease.InQuad);
        background.DOFade(0f, 0.30f).SetEase(Ease.OutQuad);
        gradient.DOFade(0f, 0.30f).SetEase(Ease.OutQuad);

        stars.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

        R.get.level.currentScene.fog.HideMindMode();
        R.get.cameraManager.TweenCamColorToNormal();

        currentBaseCharacter.Show();

        // The clone is destroyed right away; the null check covers a clone that is already gone.
        if (currentPerso != null) Destroy(currentPerso.gameObject);

        // Reset runs after a 0.2 s wait. That is longer than the name fades and shorter than the
        // 0.3 s background fades.
        yield return new WaitForSeconds(0.2f);
        R.get.cameraManager.cameraPerspective.enabled = false;

        R.get.ui.tuto.Show();

        Reset();

    }

    private void Reset () {

        // Kills the delayed no-token fades by id, so a pending hint cannot appear after the
        // overlay is closed.
        DOTween.Kill("TweenShowNoToken");

        circleToken.Hide(); circleCross.Hide();
        listCircles = new List<CircleMind>();

        background.enabled = false;
        background.SetAlpha(0f);

        cartelName.enabled = false;
        cartelName.SetAlpha(0f);

        cartelNoToken.enabled = false;
        cartelNoToken.SetAlpha(0f);

        persoName.enabled = false;
        persoName.alpha = 0f;

        textNoToken.enabled = false;
        textNoToken.alpha = 0f;

        col.enabled = false;
        buttonQuit.HideInstant();

        // persoHolder itself stays inactive; only its position and rotation serve as the clone's
        // target.
        persoHolder.gameObject.SetActive(false);
        gradient.enabled = false;
        gradient.SetAlpha(0f);
        stars.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);

        onActionToken = false;
        okClickToken = false;

    }


    public void Close () {
        StartCoroutine(AnimClose());
    }
    /// <summary>
    /// Hide is started first. After 0.2 s, movement, scene changes, actions and the HUD are
    /// re-enabled.
    /// </summary>
    IEnumerator AnimClose () {

        Hide();
        yield return new WaitForSeconds(0.2f);
        R.get.cameraManager.AllowMove();
        R.get.level.AllowSceneChange();
        R.get.level.AllowActions();
        R.get.ui.ShowHUD();

    }


    public void ClickOnToken (Token tokenClick) {
        StartCoroutine(AnimClickOnToken(tokenClick));
    }
    /// <summary>
    /// Sets onActionToken, removes the token from both rings and triggers "SetOnToken" on the
    /// clone.
    /// </summary>
    IEnumerator AnimClickOnToken (Token tokenClick) {

        onActionToken = true;

        R.get.ui.tuto.shouldShowMindMode = false;
        if (R.get.level.ID == 1 && R.get.ui.tuto.state == Tuto.MINDMODE_ON) R.get.ui.tuto.SetState(Tuto.MINDMODE_OK);

        circleToken.HideClickToken(tokenClick);
        circleCross.HideClickToken(tokenClick);

        currentPerso.GetChild(0).GetComponent<Animator>().SetTrigger("SetOnToken");

        DOTween.Kill(tokenClick);
        // The token moves to its parent's origin and shrinks by a factor of 1.5; a local scale of
        // 1.5 ends at 1.0.
        tokenClick.transform.DOLocalMove(Vector3.zero, 0.50f).SetEase(Ease.InBack); tokenClick.transform.DOScale(tokenClick.transform.localScale.x/1.5f, 0.43f).SetEase(Ease.InBack);
        buttonQuit.Hide();

        // The token is hidden at 0.295 s. At 0.395 s the clone rises 0.13 over 0.4 s, then returns
        // over 0.675 s.
        yield return new WaitForSeconds(0.295f);

        tokenClick.Hide();

        yield return new WaitForSeconds(0.1f);

        if (currentPerso != null) {

            float baseY = currentPerso.transform.localPosition.y;
            currentPerso.DOLocalMoveY(baseY + 0.13f, 0.40f).SetEase(Ease.OutQuad);

            currentPerso.DOLocalMoveY(baseY, 0.675f).SetEase(Ease.InOutQuad).SetDelay(0.4f);

        }

        yield return new WaitForSeconds(0.1f);

        // The token is destroyed 0.495 s after the click.
        Destroy(tokenClick.gameObject);

    }

    /////////////
    /////////////
    /////////////

    public void HidePerspectiveContent () {

        // Both rings are deactivated regardless of which were used. currentPerso must exist, so
        // this needs a prior AnimShow.
        circleToken.gameObject.SetActive(false);
        circleCross.gameObject.SetActive(false);
        gradient.gameObject.SetActive(false);
        currentPerso.gameObject.SetActive(false);

    }
    public void ShowPerspectiveContent () {

        // Only the rings in listCircles come back, so an unused cross ring stays off.
        for (int i=0; i < listCircles.Count; i++) {
            listCircles[i].gameObject.SetActive(true);
        }

        currentPerso.gameObject.SetActive(true);
        gradient.gameObject.SetActive(true);

        // The clone restarts in the "Floating" state rather than its previous state.
        currentPerso.GetChild(0).GetComponent<Animator>().Play("Floating");

    }

}
