/*
 * Drives the scene's post-processing effects. Init takes the volume on this object, reads its
 * chromatic aberration and depth-of-field settings, and finds the UI and mind-mode volumes under
 * R.get.ui. It starts both of those hidden, and in LEVEL state it also resets depth and, on
 * mobile, switches post-processing off entirely. The other methods toggle the overlay volumes or
 * tween effect values with DOTween, and every one of them needs Init to have filled the fields
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using MyBox;
using DG.Tweening;

public class PostProcessManager : MonoBehaviour
{
    PostProcessVolume volumeBase;
    PostProcessVolume volumeUI;
    PostProcessVolume volumeMindMode;

    ChromaticAberration chromaBase;
    DepthOfField depth;

    //Public methods
    public void Init()
    {
        volumeBase = transform.GetComponent<PostProcessVolume>();

        // TryGetSettings leaves the out field null when the profile lacks that effect, so the
        // chroma and depth methods need the base profile to contain both.
        volumeBase.profile.TryGetSettings(out chromaBase);
        volumeBase.profile.TryGetSettings(out depth);

        // These paths are searched under R.get.ui, so ui must already be assigned when Init runs,
        // as R.Awake does.
        volumeUI = R.get.ui.transform.Find("PostProcess_UI").GetComponent<PostProcessVolume>();
        volumeMindMode = R.get.ui.transform.Find("MindMode/PostProcessing_MindMode").GetComponent<PostProcessVolume>();

        HidePostUI();
        HidePostMindMode();

        if (R.get.state == GameState.LEVEL)
        {
            // Depth starts disabled at focal length 20, the same value ShowDepth snaps to before
            // tweening.
            HideInstantDepth();
        }

        if (R.get.state == GameState.LEVEL)
        {
            if (Application.isMobilePlatform || R.get.mobile)
            {
                // The UI camera's layer is optional (TryGetComponent), while the main and
                // perspective cameras are expected to carry one.
                R.get.cameraManager.cameraMain.GetComponent<PostProcessLayer>().enabled = false;
                if (R.get.cameraManager.cameraUI.TryGetComponent(out PostProcessLayer postUI))
                    postUI.enabled = false;
                R.get.cameraManager.cameraPerspective.GetComponent<PostProcessLayer>().enabled = false;

                // Disabling each component as well as its GameObject means a later ShowPostUI or
                // ShowPostMindMode reactivates the object while its volume component stays
                // disabled.
                volumeBase.enabled = false; volumeBase.gameObject.SetActive(false);
                volumeUI.enabled = false; volumeUI.gameObject.SetActive(false);
                volumeMindMode.enabled = false; volumeMindMode.gameObject.SetActive(false);
            }
        }

    }

    public void ShowPostUI()
    {
        volumeUI.gameObject.SetActive(true);
    }
    public void HidePostUI()
    {
        volumeUI.gameObject.SetActive(false);
    }
    public void ShowPostMindMode()
    {
        volumeMindMode.gameObject.SetActive(true);
    }
    public void HidePostMindMode()
    {
        volumeMindMode.gameObject.SetActive(false);
    }



    public void UpChromaMap()
    {
        // OutBack can briefly overshoot 0.4 before settling, and the tween starts from whatever
        // intensity is current after a 0.25 s delay.
        DOTween.To(() => chromaBase.intensity.value, x => chromaBase.intensity.value = x, 0.4f, 0.55f).SetEase(Ease.OutBack).SetDelay(0.25f);    
    }
    public void DownChromaMap()
    {
        DOTween.To(() => chromaBase.intensity.value, x => chromaBase.intensity.value = x, 0.1f, 0.55f).SetEase(Ease.InQuad).SetDelay(0.2f);  
    }




    public void ShowDepth()
    {
        depth.active = true;
        depth.focalLength.value = 20;
        // Focal length is snapped to 20, then tweened to 100 over 0.2 s.
        DOTween.To(() => depth.focalLength.value, x => depth.focalLength.value = x, 100f, 0.2f).SetEase(Ease.OutQuad);
    }
    public void HideDepth()
    {
        StartCoroutine(AnimHideDepth());
    }
    IEnumerator AnimHideDepth()
    {
        DOTween.To(() => depth.focalLength.value, x => depth.focalLength.value = x, 20f, 0.15f).SetEase(Ease.InQuad);
        // The wait matches the 0.15 s tween, so the effect is switched off only once focal length
        // is back at 20.
        yield return new WaitForSeconds(0.15f);
        depth.active = false;
    }
    public void HideInstantDepth()
    {
        depth.active = false;
        depth.focalLength.value = 20;
    }

    
}
