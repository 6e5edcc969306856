/*
 * Owns the scene cameras and drives the Cinemachine rig. Init must run before anything else. It
 * finds the virtual cameras and targets among this object's children and the main and UI cameras
 * by GameObject name. It also disables the perspective UI camera, caches the tracked-dolly body
 * and starts with mouse tilt frozen. In each unfrozen frame, Update eases the camera target toward
 * the current plan, offset by the mouse's distance from screen centre when tilt is allowed, and
 * eases the dolly toward the scene's dolly position. TweenCameraToPlan tweens only the
 * orthographic size; ForcePlan snaps target, dolly and size at once.
 */
using Cinemachine;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Klak.Math;

public class CameraManager: MonoBehaviour
{
    public AnimationCurve cameraCurve;

    [HideInInspector]
    public CinemachineVirtualCamera virtualCam;
    [HideInInspector]
    public CinemachineVirtualCamera mapVirtualCam;
    [HideInInspector]
    public Transform cameraTarget;
    [HideInInspector]
    public Transform mapCameraTarget;

    [HideInInspector]
    public bool frozen;
    [HideInInspector]
    public bool frozenMouseMove;
    [HideInInspector]
    public bool onChangePlan;

    [HideInInspector]
    public Camera cameraMain;
    public Camera cameraUI;
    [HideInInspector]
    public Camera cameraPerspective;

    /// <summary>
    /// At full curve output, the target moves tiltAmount × orthoSize/3; with an orthoSize of 6,
    /// that is 0.17 units.
    /// </summary>
    float tiltAmount = 0.085f;

     private CinemachineTrackedDolly virtualCamBody;

     /// <summary>
     /// Mouse distance from the screen centre on each axis as a fraction of half the screen: 0 at
     /// the centre and 1 at the edge.
     /// </summary>
     Vector2 deltaTo1;
     Vector2 deltaMove;

    //target tweening
    Vector3 tweenCameraTargetPosition = new Vector3();
    /// <summary>
    /// This and tweenCameraTargetPosition are passed by ref to DTween.Step and carried across
    /// frames; 25 and 15 are the rates used for the dolly and the target.
    /// </summary>
    float tweenCameraPathPosition;

    public void Init()
    {
        virtualCam = transform.Find("VirtualCam").GetComponent<CinemachineVirtualCamera>();
        mapVirtualCam = transform.Find("MapVirtualCam").GetComponent<CinemachineVirtualCamera>();
        cameraTarget = transform.Find("CameraTarget");
        mapCameraTarget = transform.Find("MapCameraTarget");

        cameraMain = GameObject.Find("Main Camera").GetComponent<Camera>();
        cameraUI = GameObject.Find("UICamera").GetComponent<Camera>();
        cameraPerspective = GameObject.Find("UICameraPerspective").GetComponent<Camera>();
        cameraPerspective.enabled = false;

        virtualCamBody = virtualCam.GetCinemachineComponent(CinemachineCore.Stage.Body) as CinemachineTrackedDolly;

        FreezeMove();

    }

    public void TweenCameraToPlan(Plan plan, int pathPosition)
    {
        // Killing by id first lets a new zoom replace a running one; onChangePlan stays true until
        // the tween completes.
        DOTween.Kill("TweenCameraPlan");

        onChangePlan = true;

        DOTween.To(() => virtualCam.m_Lens.OrthographicSize, x => virtualCam.m_Lens.OrthographicSize = x, plan.orthoSize, 0.55f).SetEase(Ease.InOutQuad).SetId("TweenCameraPlan").OnComplete(EndTweenCameraToPlan);
    }

    private void Update()
    {
        if (!frozen)
        {
            deltaMove = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);

            float halfScreenWidth = Screen.width / 2;
            float halfScreenHeight = Screen.height / 2;

            // The curve is evaluated on absolute values and the sign is restored afterwards, so it
            // only needs to cover 0 to 1 and both sides respond the same way.
            deltaTo1.x = Mathf.Abs(deltaMove.x / halfScreenWidth);
            deltaTo1.y = Mathf.Abs(deltaMove.y / halfScreenHeight);

            float curvedEvalX = cameraCurve.Evaluate(deltaTo1.x);
            float curvedEvalY = cameraCurve.Evaluate(deltaTo1.y);

            // Scales the tilt with zoom: a plan orthoSize of 3 gives a factor of 1.
            float orthoMult = (R.get.level.currentScene.currentPlan.orthoSize) / 3;
            var planPos = R.get.level.currentScene.currentPlan.transform.position;

            if (deltaMove.x < 0)
            {
                curvedEvalX *= -1;
            }
            if (deltaMove.y < 0)
            {
                curvedEvalY *= -1;
            }

            Vector3 targetPosition = new Vector3();

            if (!frozenMouseMove)
            {
                // Example: with the mouse three quarters of the way to the right edge, deltaTo1.x
                // is 0.5, so x = plan x + curve(0.5) × 0.085 × orthoMult.
                targetPosition = new Vector3(planPos.x + (curvedEvalX * tiltAmount) * orthoMult, planPos.y + (curvedEvalY * tiltAmount) * orthoMult, planPos.z);
                virtualCamBody.m_PathPosition = DTween.Step(virtualCamBody.m_PathPosition, R.get.level.currentScene.cameraDollyPos, ref tweenCameraPathPosition, 25);
            }
            else
            {
                // With tilt frozen, the target is the plan position itself; the dolly eases the
                // same way in both branches.
                targetPosition = R.get.level.currentScene.currentPlan.transform.position;
                virtualCamBody.m_PathPosition = DTween.Step(virtualCamBody.m_PathPosition, R.get.level.currentScene.cameraDollyPos, ref tweenCameraPathPosition, 25);
            }

            // The target is eased toward its goal rather than set.
            cameraTarget.position = DTween.Step(cameraTarget.position, targetPosition, ref tweenCameraTargetPosition, 15);

        }
    }

    void EndTweenCameraToPlan()
    {
        onChangePlan = false;
    }

    public void InstantUpdateCameraTargetPosition()
    {
        // Snaps the target, then forces a camera state update so the view catches up without
        // easing.
        cameraTarget.position = R.get.level.currentScene.currentPlan.transform.position;
        ForceUpdate();
    }


    public void FreezeMove()
    {
        frozenMouseMove = true;
    }

    public void AllowMove()
    {
        frozenMouseMove = false;
    }

    public void SetDolly(CinemachinePath dolly)
    {
        virtualCamBody.m_Path = dolly;
    }

    public void ForcePlan()
    {
        // Killing the zoom tween stops it from overwriting the size snapped below.
        DOTween.Kill("TweenCameraPlan");

        cameraTarget.position = R.get.level.currentScene.currentPlan.transform.position;
        virtualCamBody.m_PathPosition = R.get.level.currentScene.cameraDollyPos;
        virtualCam.m_Lens.OrthographicSize = R.get.level.currentScene.currentPlan.orthoSize;
    }

    public void ForceUpdate()
    {
        virtualCam.UpdateCameraState(Vector3.up, 0.5f);
    }

    public void SetVirtualHardLook()
    {
        virtualCam.AddCinemachineComponent<CinemachineHardLookAt>();
    }
    public void SetVirtualComposer()
    {
        virtualCam.AddCinemachineComponent<CinemachineComposer>();
    }

    public void TweenCamColorToNormal()
    {
        // One specific level and scene pair fades to a hex colour; every other case fades to
        // white.
        if (R.get.level.ID == 6 && R.get.level.currentSceneID == 3) R.get.cameraManager.cameraMain.DOColor(U.HexToColor("070E2D"), 0.3f).SetEase(Ease.InOutQuad);
        else R.get.cameraManager.cameraMain.DOColor(Color.white, 0.3f).SetEase(Ease.InOutQuad);
    }
}
