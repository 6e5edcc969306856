/*
 * Runs the title screen. Init finds its scene objects by path, positions them for the screen ratio
 * and starts AnimStartMenu. AnimStartMenu hides every element, optionally plays the intro logo
 * sequence, animates the scene in and finally reveals the menu list. The logo sequence is a chain
 * of GoToNextStepLogos coroutines, each starting the next, sharing logoStep, onLogos, okLogos and
 * nextStepLogoCO; while onLogos is set, Update turns a click into SkipToNextStep. Menu clicks
 * either fade out into a level through AnimStartLevel or swap the scene for the chapter map and
 * back. Most members use references that stay null until Init has run.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Rendering.PostProcessing;

public class MainMenu : MonoBehaviour
{
    TextMeshPro verText;
    MenuButton buttonStart;
    MenuButton buttonChapter;
    MenuButton buttonSettings;
    MenuButton buttonCredits;
    MenuButton buttonQuit;
    UIButton buttonQuitChapter;
    UIVerticalList mainMenuVerticalList;
    ButtonWishlist buttonWish;
    /// <summary>
    /// Local X positions captured once in Init. SetOnResolution always scales from these, so
    /// repeated calls never compound.
    /// </summary>
    float baseVersionX;
    float baseForegroundRightX;
    SpriteRenderer foregroundLeft, foregroundRight;
    PostProcessVolume postProcess;
    SpriteRenderer boat, bones, bubbles, logo;
    [HideInInspector] public Dictionary<string, AudioSource> sounds;
    public List<SoundAsset> soundAssets;
    SpriteRenderer backLogo, arteLogo, ikoLogo, tphLogo, pictaLogo, cncLogo;
    TextMeshPro introDemo1;

    TextMeshPro shortcutText;
    MenuButton shortcut1, shortcut2, shortcut3, shortcut4, shortcut5, shortcut6;

    ChapterButton chapter1, chapter2, chapter3, chapter4, chapter5, chapter6;
    SpriteRenderer path1, path2, path3, path4, path5;
    TextMeshPro titleChapterSelection;
    SpriteRenderer map;

    /// <summary>
    /// True only while a logo step's content is on screen. Clicks during fade-outs, or during the
    /// short pause before the second step, are ignored.
    /// </summary>
    bool onLogos;
    /// <summary>
    /// Set only by logo step 3. WaitForLogos polls it every frame to release AnimStartMenu.
    /// </summary>
    bool okLogos;
    /// <summary>
    /// Index of the current logo step, from 0 to 3. Both GoToNextStepLogos and SkipToNextStep
    /// increment it, so a skip moves the chain forward instead of replaying the step.
    /// </summary>
    int logoStep = 0;
    /// <summary>
    /// Handle of the step coroutine started last. Each step runs as its own coroutine, so stopping
    /// this one halts the step in progress.
    /// </summary>
    Coroutine nextStepLogoCO;

    public void Init()
    {
        #region Get references

        // Lookups go by hierarchy path and GameObject.Find only sees active objects. A renamed,
        // moved or inactive object makes Find return null, and the chained GetComponent call then
        // throws.
        buttonQuit = GameObject.Find("VerticalListMainMenu/ButtonQuit").GetComponent<MenuButton>();
        buttonQuit.Init();
        buttonChapter = GameObject.Find("VerticalListMainMenu/ButtonChapterSelection").GetComponent<MenuButton>();
        buttonChapter.Init();
        buttonSettings = GameObject.Find("VerticalListMainMenu/ButtonSettings").GetComponent<MenuButton>();
        buttonSettings.Init();
        buttonCredits = GameObject.Find("VerticalListMainMenu/ButtonCredits").GetComponent<MenuButton>();
        buttonCredits.Init();
        buttonStart = GameObject.Find("VerticalListMainMenu/ButtonStart").GetComponent<MenuButton>();
        buttonStart.Init();
        // The start button is the only one given a listener in code here.
        buttonStart.callback.AddListener(OnClickButtonStart);

        buttonWish = GameObject.Find("ButtonWishlist").GetComponent<ButtonWishlist>();
        buttonWish.Init();

        mainMenuVerticalList = GameObject.Find("VerticalListMainMenu").GetComponent<UIVerticalList>();

        // Both entries are deactivated before mainMenuVerticalList.Init, so the list is
        // initialised with them already inactive. The chapter-selection entry is hidden on every
        // platform.
        if (Application.isMobilePlatform || R.get.mobile)
            mainMenuVerticalList.transform.Find("ButtonQuit").gameObject.SetActive(false);

        mainMenuVerticalList.transform.Find("ButtonChapterSelection").gameObject.SetActive(false);

        mainMenuVerticalList.Init();

        backLogo = GameObject.Find("Logos/BackLogo").GetComponent<SpriteRenderer>();
        arteLogo = GameObject.Find("Logos/Arte").GetComponent<SpriteRenderer>();
        ikoLogo = GameObject.Find("Logos/IKO").GetComponent<SpriteRenderer>();
        tphLogo = GameObject.Find("Logos/TPH").GetComponent<SpriteRenderer>();
        pictaLogo = GameObject.Find("Logos/Pictanovo").GetComponent<SpriteRenderer>();
        cncLogo = GameObject.Find("Logos/CNC").GetComponent<SpriteRenderer>();
        introDemo1 = GameObject.Find("Logos/TextIntroDemo1").GetComponent<TextMeshPro>();


        verText = GameObject.Find("VerText").GetComponent<TextMeshPro>();
        // Read before SetOnResolution runs, because that call overwrites this position.
        baseVersionX = verText.transform.localPosition.x;

        boat = GameObject.Find("Graph/Boat").GetComponent<SpriteRenderer>();
        map = GameObject.Find("Graph/Map").GetComponent<SpriteRenderer>();
        bones = GameObject.Find("Graph/Bones").GetComponent<SpriteRenderer>();
        bubbles = GameObject.Find("Graph/Bubbles").GetComponent<SpriteRenderer>();
        logo = GameObject.Find("Graph/Logo").GetComponent<SpriteRenderer>();
        foregroundLeft = GameObject.Find("Graph/ForegroundLeft").GetComponent<SpriteRenderer>();
        foregroundRight = GameObject.Find("Graph/ForegroundRight").GetComponent<SpriteRenderer>();
        baseForegroundRightX = foregroundRight.transform.localPosition.x;

        shortcutText = GameObject.Find("Shortcuts/TextShortcut").GetComponent<TextMeshPro>();

        shortcut1 = GameObject.Find("Shortcuts/Button1").GetComponent<MenuButton>();
        shortcut2 = GameObject.Find("Shortcuts/Button2").GetComponent<MenuButton>();
        shortcut3 = GameObject.Find("Shortcuts/Button3").GetComponent<MenuButton>();
        shortcut4 = GameObject.Find("Shortcuts/Button4").GetComponent<MenuButton>();
        shortcut5 = GameObject.Find("Shortcuts/Button5").GetComponent<MenuButton>();
        shortcut6 = GameObject.Find("Shortcuts/Button6").GetComponent<MenuButton>();

        shortcut1.Init();
        shortcut2.Init();
        shortcut3.Init();
        shortcut4.Init();
        shortcut5.Init();
        shortcut6.Init();


        titleChapterSelection = GameObject.Find("ChapterSelection/Title").GetComponent<TextMeshPro>();

        buttonQuitChapter = GameObject.Find("ChapterSelection/ButtonQuitChapter").GetComponent<UIButton>();
        chapter1 = GameObject.Find("ChapterSelection/ButtonChapter1").GetComponent<ChapterButton>();
        chapter2 = GameObject.Find("ChapterSelection/ButtonChapter2").GetComponent<ChapterButton>();
        chapter3 = GameObject.Find("ChapterSelection/ButtonChapter3").GetComponent<ChapterButton>();
        chapter4 = GameObject.Find("ChapterSelection/ButtonChapter4").GetComponent<ChapterButton>();
        chapter5 = GameObject.Find("ChapterSelection/ButtonChapter5").GetComponent<ChapterButton>();
        chapter6 = GameObject.Find("ChapterSelection/ButtonChapter6").GetComponent<ChapterButton>();

        chapter1.Init();
        chapter2.Init();
        chapter3.Init();
        chapter4.Init();
        chapter5.Init();
        chapter6.Init();
        buttonQuitChapter.Init();

        path1 = GameObject.Find("ChapterSelection/Path1").GetComponent<SpriteRenderer>();
        path2 = GameObject.Find("ChapterSelection/Path2").GetComponent<SpriteRenderer>();
        path3 = GameObject.Find("ChapterSelection/Path3").GetComponent<SpriteRenderer>();
        path4 = GameObject.Find("ChapterSelection/Path4").GetComponent<SpriteRenderer>();
        path5 = GameObject.Find("ChapterSelection/Path5").GetComponent<SpriteRenderer>();


        titleChapterSelection.text = R.get.textManager.GetText("MainMenu_ChapterSelection");


        postProcess = GameObject.Find("PostProcessing").GetComponent<PostProcessVolume>();

        #endregion

        verText.text = "v" + Application.version;


        // Must follow the captures of baseVersionX and baseForegroundRightX above. Otherwise the
        // scaled positions would be taken as the base.
        SetOnResolution();

        #region Animation start menu

        R.get.ui.SetOverlayBlack(false);
        StartCoroutine(AnimStartMenu());
        buttonStart.SetTextID(0);

        R.get.save.ContinueSaving("");

        #endregion
    }

    private void OnClickButtonStart()
    {
        // Start always opens chapter 1 with fromStart false. Traced through AnimStartLevel, that
        // resets level 1's save and loads "Cutscene 1".
        MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Medium);
        StartLevelFromChapterSelection(1);
    }

    IEnumerator AnimStartMenu()
    {
        // Post-processing stays off while the logos play and is switched back on once they finish.
        postProcess.gameObject.SetActive(false);

        #region Reset elements

        // Every element is put into a known start state first: backLogo opaque, boat and bones at
        // half alpha, and everything else transparent or hidden.
        backLogo.enabled = true;
        backLogo.SetAlpha(1);

        boat.enabled = true;
        boat.SetAlpha(0.5f);

        map.SetAlpha(0);
        logo.SetAlpha(0);

        bones.enabled = true;
        bones.SetAlpha(0.5f);

        mainMenuVerticalList.HideInstant();
        buttonWish.HideInstant();

        arteLogo.SetAlpha(0);
        ikoLogo.SetAlpha(0);
        tphLogo.SetAlpha(0);
        pictaLogo.SetAlpha(0);
        cncLogo.SetAlpha(0);
        introDemo1.alpha = 0;

        shortcutText.alpha = 0;
        shortcut1.HideInstant();
        shortcut2.HideInstant();
        shortcut3.HideInstant();
        shortcut4.HideInstant();
        shortcut5.HideInstant();
        shortcut6.HideInstant();

        titleChapterSelection.alpha = 0;
        chapter1.HideInstant();
        chapter2.HideInstant();
        chapter3.HideInstant();
        chapter4.HideInstant();
        chapter5.HideInstant();
        chapter6.HideInstant();
        buttonQuitChapter.HideInstant();

        

        path1.SetAlpha(0);
        path2.SetAlpha(0);
        path3.SetAlpha(0);
        path4.SetAlpha(0);
        path5.SetAlpha(0);

        #endregion

        yield return new WaitForSeconds(1f);

        // The flag is set true right after either branch, so only the first run of this coroutine
        // shows the logos.
        if (R.shouldSkipLogos == false)
        {
            yield return WaitForLogos();
        }
        else
        {
            // On the skip path, music starts here instead of in logo step 1.
            R.get.audio.FadeIn("MenuMusic", 0.75f);
        }
        R.shouldSkipLogos = true;

        postProcess.gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);

        // The waits stagger the tweens: 0.2 + 0.2 + 0.15 + 0.9 + 0.2 + 3.5 = 5.15 s pass from the
        // boat's move to the logo fade and menu reveal. The boat's 7.7 s move is still running
        // when the menu appears.
        boat.transform.DOMoveY(0f, 7.7f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(0.2f);
        backLogo.DOFade(0, 0.25f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.2f);
        bones.transform.DOMoveY(0f, 4f).SetEase(Ease.InOutSine);
        foregroundLeft.transform.DOLocalMoveY(-5.4f, 3.5f).SetEase(Ease.InOutSine);

        R.get.ui.HideOverlay(true, 2.8f);
        yield return new WaitForSeconds(0.15f);
        foregroundRight.transform.DOLocalMoveY(-5.4f, 3.5f).SetEase(Ease.InOutSine);

        yield return new WaitForSeconds(0.9f);

        bones.enabled = true;
        bones.DOFade(1f, 1.5f).SetEase(Ease.InCubic);
        yield return new WaitForSeconds(0.2f);
        boat.enabled = true;
        boat.DOFade(1f, 2f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(3.5f);

        logo.enabled = true;
        // The "TweenLogo" id lets AnimStartLevel and AnimShowChapterSelection kill this fade if
        // the player leaves before it ends.
        logo.DOFade(1, 0.8f).SetEase(Ease.InCubic).SetId("TweenLogo");
        mainMenuVerticalList.ShowSlow();
    }

    /// <summary>
    /// Only starts the chain and waits. The steps advance on their own, and this returns once step
    /// 3 sets okLogos.
    /// </summary>
    IEnumerator WaitForLogos()
    {
        nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
        while (!okLogos)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Plays the one step selected by logoStep. At its end it increments logoStep and starts itself
    /// again as a new coroutine, storing the handle for SkipToNextStep. Unskipped, steps 0 and 2
    /// take 2.5 s and step 1 takes 3.4 s. Step 3 only sets okLogos, which ends the chain.
    /// </summary>
    IEnumerator GoToNextStepLogos()
    {
        switch (logoStep)
        {
            case 0:

                onLogos = true;
                introDemo1.text = R.get.textManager.GetText("MainMenu_Autosave");
                introDemo1.enabled = true;
                // Every logo fade shares the "TweenLogoMainMenu" id, so SkipToNextStep can kill
                // them all in one call.
                introDemo1.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(2f);
                introDemo1.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(0.5f);
                onLogos = false;

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;

            case 1:

                // Music starts after the first text card. onLogos stays false for the 0.4 s pause,
                // so clicks then are ignored.
                R.get.audio.FadeIn("MenuMusic", 0.75f);


                yield return new WaitForSeconds(0.4f);

                onLogos = true;
                arteLogo.enabled = true;
                arteLogo.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                ikoLogo.enabled = true;
                ikoLogo.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                tphLogo.enabled = true;
                tphLogo.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(2f);
                arteLogo.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                ikoLogo.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                tphLogo.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(1f);
                onLogos = false;

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;

            case 2:

                onLogos = true;
                pictaLogo.enabled = true;
                pictaLogo.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                cncLogo.enabled = true;
                cncLogo.DOFade(1, 0.9f).SetEase(Ease.InCubic).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(2f);
                pictaLogo.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                cncLogo.DOFade(0, 0.4f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(0.5f);
                onLogos = false;

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;

            case 3:
                okLogos = true;
                break;
        }
    }

    /// <summary>
    /// Kills the step's tweens and stops its coroutine, freezing the elements at their current
    /// alpha. It then fades them out over 0.2 s and starts a fresh chain at the next step. A logo
    /// caught at alpha 0.6 goes from 0.6 to 0. No case handles step 3, because onLogos is false
    /// once step 2 finishes, so Update never calls this then.
    /// </summary>
    IEnumerator SkipToNextStep()
    {
        DOTween.Kill("TweenLogoMainMenu");
        if (nextStepLogoCO != null)
            StopCoroutine(nextStepLogoCO);

        switch (logoStep)
        {
            case 0:

                introDemo1.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(0.2f);

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;
            case 1:

                arteLogo.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                ikoLogo.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                tphLogo.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(0.5f);

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;
            case 2:

                pictaLogo.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                cncLogo.DOFade(0, 0.2f).SetEase(Ease.OutSine).SetId("TweenLogoMainMenu");
                yield return new WaitForSeconds(0.5f);

                logoStep += 1;
                nextStepLogoCO = StartCoroutine(GoToNextStepLogos());
                break;
        }
    }

    /// <summary>
    /// Each X is the captured base times R.get.ui.ratio, and the left foreground mirrors the right.
    /// With a base X of 8 and a ratio of 1.2, the right foreground moves to 9.6 and the left to
    /// -9.6. The quit-chapter button takes its X from R.get.ui.refTopRightPosition.x instead.
    /// </summary>
    public void SetOnResolution()
    {
        foregroundRight.transform.localPosition = new Vector3(baseForegroundRightX * R.get.ui.ratio, foregroundRight.transform.localPosition.y, foregroundRight.transform.localPosition.z);
        foregroundLeft.transform.localPosition = new Vector3(-baseForegroundRightX * R.get.ui.ratio, foregroundLeft.transform.localPosition.y, foregroundLeft.transform.localPosition.z);
        verText.transform.localPosition = new Vector3(baseVersionX * R.get.ui.ratio, verText.transform.localPosition.y, verText.transform.localPosition.z);
        buttonQuitChapter.transform.localPosition = new Vector3(R.get.ui.refTopRightPosition.x, buttonQuitChapter.transform.localPosition.y, buttonQuitChapter.transform.localPosition.z);
    }

    public void StartLevel(int num, bool fromStart = false)
    {
        StartCoroutine(AnimStartLevel(num, fromStart));
    }

    /// <summary>
    /// Always passes fromStart false, so the chosen level is reset and its cutscene plays.
    /// </summary>
    public void StartLevelFromChapterSelection(int num)
    {
        StartLevel(num, fromStart: false);
    }

    /// <summary>
    /// With fromStart false, ResetLevel runs, shouldSkipTale becomes false and "Cutscene num"
    /// loads. With fromStart true, a level that CheckIfStartedLevel reports as started loads "Level
    /// num" with shouldSkipTale true; otherwise it falls back to the cutscene.
    /// </summary>
    IEnumerator AnimStartLevel(int num, bool fromStart)
    {
        // Stops an unfinished logo fade so it cannot reappear over the exit.
        DOTween.Kill("TweenLogo");

        R.get.audio.PlayOneShot("Clic1");
        buttonStart.Deactivate();
        buttonWish.Hide();
        mainMenuVerticalList.HideFast();

        shortcutText.enabled = false;
        shortcut1.Hide();
        shortcut2.Hide();
        shortcut3.Hide();
        shortcut4.Hide();
        shortcut5.Hide();
        shortcut6.Hide();

        buttonQuitChapter.Hide();
        titleChapterSelection.enabled = false;
        chapter1.Hide();
        chapter2.Hide();
        chapter3.Hide();
        chapter4.Hide();
        chapter5.Hide();
        chapter6.Hide();

        path1.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path2.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path3.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path4.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path5.DOFade(0, 0.15f).SetEase(Ease.OutSine);


        // 0.45 s lets the hides play. The music then fades over 1.5 s while, 0.5 s in, the overlay
        // covers the screen over 2.8 s. The scene load starts 3.75 s after the click.
        yield return new WaitForSeconds(0.45f);

        R.get.audio.FadeOutAndStop("MenuMusic", 1.5f);

        yield return new WaitForSeconds(0.5f);

        R.get.ui.SetOverlayBlack(true);
        R.get.ui.ShowOverlay(true, 2.8f);
        yield return new WaitForSeconds(2.8f);
        if (fromStart == false)
            R.get.save.ResetLevel(num);

        if (R.get.save.CheckIfStartedLevel(num) && fromStart)
            R.shouldSkipTale = true;
        else
            R.shouldSkipTale = false;

        if (R.get.save.CheckIfStartedLevel(num) && fromStart)
            SceneManager.LoadSceneAsync("Level " + num);
        else
            SceneManager.LoadSceneAsync("Cutscene " + num);

    }

    void Update()
    {
        // onLogos is cleared before starting the skip, so a second click in the same step cannot
        // start another skip.
        if (onLogos == true && Input.GetMouseButtonDown(0))
        {
            onLogos = false;
            StartCoroutine(SkipToNextStep());
        }
    }

    public void QuitGame()
    {
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void GoToWishlist()
    {
        Application.OpenURL("https://store.steampowered.com/app/1479890/Inua__A_Story_in_Ice_and_Time/");
    }

    public void OnClickSettings()
    {
        R.get.ui.ShowSettingsMenu();
    }

    public void OnClickCredits()
    {
        R.get.ui.ShowCredits(false);
    }

    public void OnClickChapterSelection()
    {
        StartCoroutine(AnimShowChapterSelection());
    }

    /// <summary>
    /// Hides the menu and fades the logo, then the scene art, then shows the map at half alpha and
    /// the chapter buttons one every 0.1 s. The quit button appears about 0.75 s after the title
    /// starts fading in.
    /// </summary>
    IEnumerator AnimShowChapterSelection()
    {
        DOTween.Kill("TweenLogo");

        titleChapterSelection.text = R.get.textManager.GetText("MainMenu_ChapterSelection");

        buttonStart.Deactivate();
        mainMenuVerticalList.HideFast();
        buttonWish.Hide();

        shortcutText.enabled = false;
        shortcut1.Hide();
        shortcut2.Hide();
        shortcut3.Hide();
        shortcut4.Hide();
        shortcut5.Hide();
        shortcut6.Hide();

        logo.DOFade(0, 0.25f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.35f);
        bubbles.DOFade(0, 0.25f).SetEase(Ease.OutSine);
        bones.DOFade(0, 0.25f).SetEase(Ease.OutSine);
        boat.DOFade(0, 0.35f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.4f);

        map.enabled = true;
        // Alpha is forced to 0 first, so the fade always starts from transparent, even if an
        // earlier fade-out stopped partway.
        map.SetAlpha(0);
        map.DOFade(0.5f, 0.75f).SetEase(Ease.InCubic);
        yield return new WaitForSeconds(0.8f);

        titleChapterSelection.enabled = true;
        titleChapterSelection.alpha = 0;
        titleChapterSelection.DOFade(1, 0.25f).SetEase(Ease.OutSine);
        // The highest played level decides which chapters are unlocked. Chapter k unlocks when
        // highestPlayedLevel is at least k. Path k-1, the link into chapter k, shows only then. For
        // example, highestPlayedLevel 3 unlocks chapters 1 to 3 and shows paths 1 and 2.
        int highestPlayedLevel = R.get.save.GetHighestPlayedLevel();
        yield return new WaitForSeconds(0.15f);
        // Chapter 1 is unlocked unconditionally. Every chapter's Show runs whether or not it was
        // unlocked, so locked chapters still appear.
        chapter1.unlocked = true;
        chapter1.Show();
        yield return new WaitForSeconds(0.1f);
        if (highestPlayedLevel >= 2)
        {
            chapter2.unlocked = true;
            path1.enabled = true;
            path1.DOFade(1, 0.3f).SetEase(Ease.InCubic);
        }
        chapter2.Show();
        yield return new WaitForSeconds(0.1f);
        if (highestPlayedLevel >= 3)
        {
            chapter3.unlocked = true;
            path2.enabled = true;
            path2.DOFade(1, 0.3f).SetEase(Ease.InCubic);
        }
        chapter3.Show();
        yield return new WaitForSeconds(0.1f);
        if (highestPlayedLevel >= 4)
        {
            chapter4.unlocked = true;
            path3.enabled = true;
            path3.DOFade(1, 0.3f).SetEase(Ease.InCubic);
        }
        chapter4.Show();
        yield return new WaitForSeconds(0.1f);
        if (highestPlayedLevel >= 5)
        {
            chapter5.unlocked = true;
            path4.enabled = true;
            path4.DOFade(1, 0.3f).SetEase(Ease.InCubic);
        }
        chapter5.Show();
        yield return new WaitForSeconds(0.1f);
        if (highestPlayedLevel >= 6)
        {
            chapter6.unlocked = true;
            path5.enabled = true;
            path5.DOFade(1, 0.3f).SetEase(Ease.InCubic);
        }
        chapter6.Show();
        yield return new WaitForSeconds(0.1f);
        buttonQuitChapter.Show();
    }



    public void OnClickButtonQuitChapterSelection()
    {
        StartCoroutine(AnimQuitChapterSelection());
    }

    /// <summary>
    /// Reverses AnimShowChapterSelection: the map elements fade out over 0.15 s, the map fades over
    /// 0.35 s, and the scene art and logo return before the menu list.
    /// </summary>
    IEnumerator AnimQuitChapterSelection()
    {
        buttonQuitChapter.Hide();
        titleChapterSelection.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        chapter1.Hide();
        chapter2.Hide();
        chapter3.Hide();
        chapter4.Hide();
        chapter5.Hide();
        chapter6.Hide();

        path1.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path2.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path3.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path4.DOFade(0, 0.15f).SetEase(Ease.OutSine);
        path5.DOFade(0, 0.15f).SetEase(Ease.OutSine);

        yield return new WaitForSeconds(0.15f);
        map.DOFade(0, 0.35f).SetEase(Ease.OutSine);
        yield return new WaitForSeconds(0.4f);

        boat.enabled = true;
        boat.DOFade(1f, 0.75f).SetEase(Ease.InCubic);
        bubbles.DOFade(1f, 0.5f).SetEase(Ease.InCubic);
        bones.DOFade(1f, 0.5f).SetEase(Ease.InCubic);
        yield return new WaitForSeconds(0.5f);

        logo.enabled = true;
        logo.DOFade(1, 0.8f).SetEase(Ease.InCubic);
        yield return new WaitForSeconds(0.5f);

        // Re-enables the start button deactivated when the map opened. Without this, it would stay
        // deactivated after returning.
        buttonStart.Activate();
        mainMenuVerticalList.ShowSlow();
    }

}
