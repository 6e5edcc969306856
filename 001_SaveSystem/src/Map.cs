/*
 * Runs a map overlay on top of the level. Init caches the filigrane sprites and their start
 * positions, the cutscene sprite and mask, the background and one gradient per scene, then Reset
 * hides all of them. Show/AnimShow flattens the level, takes the camera over and reveals scene
 * gradients, driven by a MapParam that can open, close or end scenes. The intro path (ShowIntro,
 * AnimShowNextStepIntro, OnMouseDown, AnimBackToMap) shows three texts one click at a time and
 * then reveals the scenes. The flags okClickFiligrane and okClickScene reject input until the
 * running coroutine has finished, and ClickOnButtonScene2 leaves the map for one scene. Init must
 * run before any other member, because they all use the references it caches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Cinemachine;
using TMPro;

public class Map : MonoBehaviour
{
	/// <summary>
	/// Filled by Init in hierarchy order and kept index-aligned with listBasePos; a sprite's index
	/// sets how far Update moves it.
	/// </summary>
	[HideInInspector]
	public List<SpriteRenderer> listSprites;
	[HideInInspector]
	public List<Vector3> listBasePos;
	[HideInInspector]
	public bool isOn = false;

	BoxCollider col;
	protected Transform filigrane;

	bool okClickFiligrane = false;
	bool okClickVideo = false;

	MapParam currentParam;

	SpriteRenderer video;
	SpriteMask videoMask;

	SpriteRenderer background;

	/// <summary>
	/// Indexed with the same indices as R.get.level.listScenes, so the children under Gradients
	/// must follow the scene order.
	/// </summary>
	List<SpriteRenderer> listGradients;

	bool onFiligrane;

	bool okClickScene = false;
	/// <summary>
	/// Counts the intro texts shown so far, from 0 to 3; OnMouseDown reads it to choose between the
	/// next text and the return to the map.
	/// </summary>
	int introStep = 0;

	public virtual void Init()
	{
		filigrane = transform.Find("Filigrane");    //display var

		//Get all filigrane spritesrenderers
		listSprites = new List<SpriteRenderer>();
		listSprites.AddRange(filigrane.GetComponentsInChildren<SpriteRenderer>());

		//Get all filigrane spritesrenderers positions
		listBasePos = new List<Vector3>();
		for (int i = 0; i < listSprites.Count; i++)
		{
			// Positions are captured once, so Update always offsets from the rest pose instead of
			// accumulating drift.
			listBasePos.Add(listSprites[i].transform.localPosition);
		}

		col = GetComponent<BoxCollider>();

		video = transform.Find("Cutscene").GetComponent<SpriteRenderer>();
		videoMask = transform.Find("MaskCutscene").GetComponent<SpriteMask>();

		background = transform.Find("Background").GetComponent<SpriteRenderer>();

		//Get all gradients spritesrenderers
		listGradients = new List<SpriteRenderer>();
		listGradients.AddRange(transform.Find("Gradients").GetComponentsInChildren<SpriteRenderer>());


		// Reset goes last because it uses the collider, the lists and the video sprite fetched
		// above.
		Reset();
    }

	/// <summary>
	/// filigraneStr is not read; this starts the same animation as Show.
	/// </summary>
	public virtual void ShowFiligrane(string filigraneStr, MapParam param = null)
    {
		StartCoroutine(AnimShow(param));
    }

	void Update()
	{
		// The parallax runs only on desktop, because it follows the mouse pointer.
		if (isOn && !Application.isMobilePlatform && !R.get.mobile)
		{
			//CALCUL DISTANCE CENTRE SOURIS
			Vector2 distCenterMouse = new Vector2(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);

			Vector2 SC;
			// Normalised distance from the centre: 0 at the centre and 1 at the screen edge.
			SC.x = Mathf.Abs(distCenterMouse.x / (Screen.width / 2f));
			SC.y = Mathf.Abs(distCenterMouse.y / (Screen.height / 2f));

			float cstX = 0.46f;
			float cstY = 0.275f;

			// Cubic ease-out, for example SC.x = 0.5 gives 1 - 0.5³ = 0.875. The sign lost by Abs
			// is restored below.
			float SCcubicOutX = 1 - Mathf.Pow(1 - SC.x, 3);
			float SCcubicOutY = 1 - Mathf.Pow(1 - SC.y, 3);

			if (distCenterMouse.x < 0)
				SCcubicOutX *= -1;
			if (distCenterMouse.y < 0)
				SCcubicOutY *= -1;

			// With 4 sprites, subPartX = 0.46 / 5.5 ≈ 0.084, so sprite 0 moves up to 0.46 and
			// sprite 3 up to about 0.21. The +1.5 keeps every sprite's range above zero.
			float subPartX = cstX / (listSprites.Count + 1.5f);
			float subPartY = cstY / (listSprites.Count + 1.5f);

			for (int i = 0; i < listSprites.Count; i++)
			{
				float decreaseX = cstX - subPartX * i;
				float decreaseY = cstY - subPartY * i;

				Vector3 posToReach = new Vector3(listBasePos[i].x + SCcubicOutX * decreaseX, listBasePos[i].y + SCcubicOutY * decreaseY, listBasePos[i].z);

				// The frame-scaled lerp smooths the motion. At 60 fps each frame covers about 8%
				// of the remaining distance.
				listSprites[i].transform.localPosition = Vector3.Lerp(listSprites[i].transform.localPosition, posToReach, Mathf.Clamp01(Time.deltaTime * 5f));
			}
		}
	}

	public void Reset()
	{
		isOn = false;

		//RESET FILIGRANE

		R.get.ui.textFiligrane1.enabled = false;
		R.get.ui.textFiligrane1.alpha = 0f;

		R.get.ui.textFiligrane2.enabled = false;
		R.get.ui.textFiligrane2.alpha = 0f;

		R.get.ui.textFiligrane3.enabled = false;
		R.get.ui.textFiligrane3.alpha = 0f;

		col.enabled = false;

		for (int i = 0; i < listSprites.Count; i++)
		{
			listSprites[i].enabled = false;
			U.SetAlpha(listSprites[i], 0f);
		}

		for (int i = 0; i < listGradients.Count; i++)
		{
			listGradients[i].enabled = false;
			U.SetAlpha(listGradients[i], 0f);
		}

		video.enabled = false;

		U.SetAlpha(background, 0f);

		// A non-null None parameter, so AnimShow takes its parameter branches, but none of the
		// specific cases match.
		currentParam = new MapParam(MapParamType.None);

		col.enabled = false;
    }













	/// <summary>
	/// Unity calls this only while col is enabled.
	/// </summary>
	void OnMouseDown()
    {
		//If we click (left or full screen) like a maniac during a dialog, we erase the sentence
		if(R.get.state == GameState.LEVEL)
        {
			R.get.interactionManager.HasClickedOnSomething();
        }

		if (okClickFiligrane)//INTRO CLICK 
		{
			// Cleared before the coroutine starts, so extra clicks are ignored until the next text
			// has faded in.
			okClickFiligrane = false;

			// Steps 1 to 3 each show one text; the click after the third returns to the map.
			if (introStep < 3)
				StartCoroutine(AnimShowNextStepIntro());
			else
			   StartCoroutine(AnimBackToMap());
		}
	}

	/// <summary>
	/// Fades the texts, then staggers the sprite fades, then pans the camera and its target from
	/// the intro height back to y = 0. The 2.2 s wait lets the 2 s pan finish before the activated
	/// scenes and their gradients appear.
	/// </summary>
	IEnumerator AnimBackToMap()
	{
		R.get.audio.FadeOutAndStop("Tale3", 0.75f);

		R.get.ui.textFiligrane1.DOFade(0f, 0.2f).SetEase(Ease.InQuad);
		R.get.ui.textFiligrane2.DOFade(0f, 0.2f).SetEase(Ease.InQuad);
		R.get.ui.textFiligrane3.DOFade(0f, 0.2f).SetEase(Ease.InQuad);

		yield return new WaitForSeconds(0.2f);

		for (int i = 0; i < listSprites.Count; i++)
		{
			listSprites[i].DOFade(0f, 0.25f).SetEase(Ease.OutQuad);
			yield return new WaitForSeconds(0.09f);
		}

		R.get.cameraManager.mapVirtualCam.transform.DOLocalMoveY(0f, 2f).SetEase(Ease.InOutCubic);
		R.get.cameraManager.mapCameraTarget.DOLocalMoveY(0f, 2f).SetEase(Ease.InOutCubic);

		yield return new WaitForSeconds(2.2f);

		for (int i = 0; i < R.get.level.listScenes.Count; i++)
		{
			if (R.get.level.listScenes[i].activated)
			{
				R.get.level.listScenes[i].ShowOnMap();

				listGradients[i].enabled = true;
				listGradients[i].DOFade(1f, 0.4f).SetEase(Ease.OutQuad);
			}
		}

		yield return new WaitForSeconds(0.15f);

		onFiligrane = false;

		// Only from here can ClickOnButtonScene2 act.
		okClickScene = true;
	}

	/// <summary>
	/// Places the camera and its target 14 units up, so AnimBackToMap can pan down to the map, and
	/// shows the map at once.
	/// </summary>
	public void SetOnIntro()
	{
		onFiligrane = true;

		Vector3 mapCamLocalPos = R.get.cameraManager.mapVirtualCam.transform.localPosition;
		mapCamLocalPos.y = 14f;
		R.get.cameraManager.mapVirtualCam.transform.localPosition = mapCamLocalPos;

		Vector3 mapCamTargetLocalPos = R.get.cameraManager.mapCameraTarget.localPosition;
		mapCamTargetLocalPos.y = 14f;
		R.get.cameraManager.mapCameraTarget.localPosition = mapCamTargetLocalPos;

		ShowInstantForIntro();
	}

	public void SetOnSkip()
	{
		ShowInstantForIntro();
	}

	public void ShowIntro()
	{
		StartCoroutine(AnimShowIntro());
	}

	/// <summary>
	/// introStep returns to 0 so the first step shows text 1. Sprites fade to 70% alpha at 0.15 s
	/// intervals, followed by a 1.75 s pause.
	/// </summary>
	IEnumerator AnimShowIntro()
	{
		introStep = 0;

		R.get.audio.EnterMap();
		for (int i = 0; i < listSprites.Count; i++)
		{
			listSprites[i].enabled = true;
			listSprites[i].DOFade(0.7f, 0.7f).SetEase(Ease.OutQuad);
			yield return new WaitForSeconds(0.15f);
		}

		yield return new WaitForSeconds(1.75f);
		StartCoroutine(AnimShowNextStepIntro());
	}

	IEnumerator AnimShowNextStepIntro()
    {
		introStep++;
		Vector3 filigraneLocalPosition;

		// Phones, but not tablets, get wider spacing between the texts.
		float spaceYBetweenFiligranes = (Application.isMobilePlatform || R.get.mobile) && !R.get.ui.isTablet ? 1f : 0.6f;

		switch (introStep)
		{
			case 1:
				// Text keys join level ID and step, for example level 2 step 1 gives "Tale2_1".
				R.get.ui.textFiligrane1.text = R.get.textManager.GetText("Tale" + R.get.level.ID.ToString() + "_1");
				// Rebuilding the mesh now makes GetRenderedValues in step 2 measure the new text
				// when placing text 2 below it.
				R.get.ui.textFiligrane1.ForceMeshUpdate();

				R.get.ui.textFiligrane1.enabled = true;
				R.get.ui.textFiligrane1.DOFade(1f, 0.5f).SetEase(Ease.OutQuad);

				R.get.audio.Play("Tale1");
				break;
			case 2:
				filigraneLocalPosition = R.get.ui.textFiligrane2.transform.localPosition;
				filigraneLocalPosition.y = R.get.ui.textFiligrane1.transform.localPosition.y - R.get.ui.textFiligrane1.GetRenderedValues().y - spaceYBetweenFiligranes;
				R.get.ui.textFiligrane2.transform.localPosition = filigraneLocalPosition;

				R.get.ui.textFiligrane2.text = R.get.textManager.GetText("Tale" + R.get.level.ID.ToString() + "_2");
				R.get.ui.textFiligrane2.ForceMeshUpdate();

				R.get.ui.textFiligrane2.enabled = true;
				R.get.ui.textFiligrane2.DOFade(1f, 0.5f).SetEase(Ease.OutQuad);

				R.get.audio.Stop("Tale1");
				R.get.audio.Play("Tale2");
				break;
			case 3:
				filigraneLocalPosition = R.get.ui.textFiligrane3.transform.localPosition;
				filigraneLocalPosition.y = R.get.ui.textFiligrane2.transform.localPosition.y - R.get.ui.textFiligrane2.GetRenderedValues().y - spaceYBetweenFiligranes;
				R.get.ui.textFiligrane3.transform.localPosition = filigraneLocalPosition;

				R.get.ui.textFiligrane3.text = R.get.textManager.GetText("Tale" + R.get.level.ID.ToString() + "_3");

				R.get.ui.textFiligrane3.enabled = true;
				R.get.ui.textFiligrane3.DOFade(1f, 0.5f).SetEase(Ease.OutQuad);

				R.get.audio.Stop("Tale2");
				R.get.audio.Play("Tale3");
				break;
		}

		// Clicks are accepted only after the 0.5 s fade.
		yield return new WaitForSeconds(0.5f);

		okClickFiligrane = true;
		col.enabled = true;
	}

	public void ShowSkipIntro()
    {
		StartCoroutine(AnimSkipIntro());
    }

	/// <summary>
	/// Reveals the activated scenes without the filigrane texts, ending in the same state as
	/// AnimBackToMap.
	/// </summary>
	IEnumerator AnimSkipIntro()
	{
		R.get.audio.EnterMap();

		yield return new WaitForSeconds(0.4f);

		for (int i = 0; i < R.get.level.listScenes.Count; i++)
		{
			if (R.get.level.listScenes[i].activated)
			{
				R.get.level.listScenes[i].ShowOnMap();

				listGradients[i].enabled = true;
				listGradients[i].DOFade(1f, 0.4f).SetEase(Ease.OutQuad);
			}
		}

		yield return new WaitForSeconds(0.15f);

		onFiligrane = false;

		okClickScene = true;
	}





















	public void Show(MapParam param = null)
    {
		StartCoroutine(AnimShow(param));
	}

	/// <summary>
	/// A null param keeps the previous currentParam.
	/// </summary>
	IEnumerator AnimShow(MapParam param)
    {
		if (param != null)
			currentParam = param;

		R.get.level.FreezeActions();

		R.get.ui.HideAllPersoNotif();

		R.get.ui.buttonScene.SetNotif(false);

		okClickScene = false;

		isOn = true;

		col.enabled = true;

		R.get.audio.EnterMap();

		R.get.ui.HideHUD();
		// Priority 20 makes Cinemachine switch to the map camera over any live virtual camera with
		// a lower priority.
		R.get.cameraManager.mapVirtualCam.Priority = 20;

		// Squashes the level's depth to 10% while the map is open; ClickOnButtonScene2 restores it
		// to 1.
		R.get.level.transform.DOScaleZ(0.1f, 0.55f).SetEase(Ease.InQuad);

		if(R.get.level.currentScene)
		   R.get.level.currentScene.TweenToMap();

		foreach (Scene scene in R.get.level.listScenes)
		{
			if (scene != R.get.level.currentScene)
				scene.SetOnMap();
		}
		R.get.postProcess.UpChromaMap();

		yield return new WaitForSeconds(0.25f);

		R.get.ui.HideHUD();
		R.get.level.FreezeActions();

		R.get.cameraManager.cameraMain.DOColor(U.HexToColor("1C212D"), 0.4f).SetEase(Ease.OutQuad);

		yield return new WaitForSeconds(0.35f);

		background.enabled = true;
		background.DOFade(1f, 0.4f).SetEase(Ease.OutQuad);

		yield return new WaitForSeconds(0.2f);

		// The current scene's gradient is always shown. Other activated scenes appear now unless
		// they are the OpenScene target or scene 3 during EndingAnirniq, which are revealed later.
		// An inactive scene appears only when it is the CloseScene or ending target, so its
		// closing can be animated. For example, OpenScene with param 2 skips scene 2 here and
		// shows it 0.4 s later.
		for (int i = 0; i < R.get.level.listScenes.Count; i++)
		{
			if (R.get.level.listScenes[i] != R.get.level.currentScene)
			{
				if (R.get.level.listScenes[i].activated)
				{
					if (currentParam == null)
					{
						listGradients[i].enabled = true;
						listGradients[i].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);

						R.get.level.listScenes[i].ShowOnMap();
					}
					else
					{
						if ((currentParam.paramType == MapParamType.OpenScene && currentParam.param == i) || (currentParam.paramType == MapParamType.EndingAnirniq && i == 3))
						{
						}
						else
						{
							listGradients[i].enabled = true;
							listGradients[i].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);

							R.get.level.listScenes[i].ShowOnMap();
						}
					}
				}
				else
				{
					if (currentParam != null && (currentParam.paramType == MapParamType.CloseScene || currentParam.paramType == MapParamType.EndingAnirniq) && currentParam.param == i)
					{
						listGradients[i].enabled = true;
						listGradients[i].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);

						R.get.level.listScenes[i].ShowOnMap();
					}
				}
			}
			else
			{
				listGradients[i].enabled = true;
				listGradients[i].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
			}	
		}

		if (currentParam != null)
		{
			yield return new WaitForSeconds(0.3f);

			if (currentParam.paramType == MapParamType.OpenScene)
			{
				yield return new WaitForSeconds(0.1f);

				if (currentParam.param < R.get.level.listScenes.Count)
				{
					R.get.level.listScenes[currentParam.param].ShowOnMap();

					listGradients[currentParam.param].enabled = true;
					listGradients[currentParam.param].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
				}
			}

			if (currentParam.paramType == MapParamType.CloseScene)
			{
				yield return new WaitForSeconds(0.1f);

				if (currentParam.param < R.get.level.listScenes.Count)
				{
					R.get.level.listScenes[currentParam.param].CloseOnMap();
					listGradients[currentParam.param].DOFade(0f, 0.2f).SetEase(Ease.InQuad);
				}
			}

			if (currentParam.paramType == MapParamType.EndingAnirniq)
			{
				yield return new WaitForSeconds(0.1f);

				if (currentParam.param < R.get.level.listScenes.Count)
				{
					R.get.level.listScenes[currentParam.param].CloseOnMap();
					listGradients[currentParam.param].DOFade(0f, 0.2f).SetEase(Ease.InQuad);
				}

				// The ending closes the target scene, then after about 2 s reveals scene 3 and
				// makes it current.
				yield return new WaitForSeconds(1.2f);   // Attendre la fermeture de la porte

				R.get.audio.PlayOneShot("AnirniqOpen");

				yield return new WaitForSeconds(0.9f);

				// Afficher la scene d'anirniq
				if (3 < R.get.level.listScenes.Count)
				{
					R.get.level.listScenes[3].ShowOnMap();
					listGradients[3].enabled = true;
					listGradients[3].DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
				}

				R.get.level.currentSceneID = 3;
			}

			// EndLevel closes every scene and shows the end screen one second later.
			if (currentParam.paramType == MapParamType.EndLevel)
			{
				for (int i = 0; i < R.get.level.listScenes.Count; i++)
				{
					R.get.level.listScenes[i].CloseOnMap();
					listGradients[i].DOFade(0f, 0.1f).SetEase(Ease.InQuad);
				}

				yield return new WaitForSeconds(1f);

				R.get.ui.ShowEndDemo();
			}
		}

		// Set only after every parameter animation has run, so a click cannot cut one short.
		okClickScene = true;

		yield return new WaitForSeconds(0.75f);

		if (R.get.level.ID == 1)
			R.get.ui.tuto.SetState(Tuto.INTERSCENE_ON);

	}

	/// <summary>
	/// Repeats AnimShow's setup instantly, without tweens. It reveals no scenes and leaves
	/// okClickScene false until AnimBackToMap or AnimSkipIntro runs.
	/// </summary>
	public void ShowInstantForIntro()
    {
		okClickScene = false;

		isOn = true;

		col.enabled = true;

		R.get.ui.HideHUD();
		R.get.cameraManager.mapVirtualCam.Priority = 20;

		R.get.level.transform.localScale = new Vector3(R.get.level.transform.localScale.x, R.get.level.transform.localScale.y, 0.1f);
		foreach (Scene scene in R.get.level.listScenes)
			scene.SetOnMap();
		R.get.postProcess.UpChromaMap();

		R.get.cameraManager.cameraMain.backgroundColor = U.HexToColor("1C212D");

		background.enabled = true;
		U.SetAlpha(background, 1f);
	}

	/// <summary>
	/// Called when click on a button scene2 (big image on map)
	/// </summary>
	/// <param name="id">associated id</param>
	public void ClickOnButtonScene2(int id)
    {
		// Cleared at once so a double click cannot start two scene changes; a later map show sets
		// it again.
		if (!okClickScene)
			return;
		okClickScene = false;

		MideNo.DoImpact(MideNo.ImpactFeedbackStyle.Soft);

		if (R.get.level.ID == 1 && R.get.ui.tuto.state >= Tuto.MINDMODE_OK)
			R.get.ui.tuto.SetState(Tuto.INTERSCENE_OK);
		else if (R.get.level.ID == 2 && R.get.ui.tuto.state == Tuto.CROSS_ON)
			R.get.ui.tuto.SetState(Tuto.CROSS_OK);

		R.get.audio.QuitMap();

		background.DOFade(0f, 0.1f).SetEase(Ease.OutQuad);

		R.get.cameraManager.TweenCamColorToNormal();

		// Priority 9 lets any virtual camera with a higher priority take over from the map camera.
		R.get.cameraManager.mapVirtualCam.Priority = 9;

		for (int i = 0; i < R.get.level.listScenes.Count; i++)
		{
			// The chosen scene stays open because the level changes to it next.
			if(i != id)
				R.get.level.listScenes[i].CloseOnMap();

			listGradients[i].DOFade(0f, 0.1f).SetEase(Ease.InQuad);
		}
		R.get.postProcess.DownChromaMap();

		R.get.level.ChangeSceneToFromMap(id);

		R.get.level.transform.DOScaleZ(1f, 0.55f).SetEase(Ease.InOutQuad);

		// Null means the next Show without a parameter reveals every activated scene with no
		// special case.
		currentParam = null;

		isOn = false;
	}

	public Vector3 GetMiniSceneWorldPosition(int id)
    {
		// Uses the scene's gradient position, so id must be a valid scene index.
		return listGradients[id].transform.position;
    }

	public void DisableMapCollider()
    {
		col.enabled = false;
	}
}

/// <summary>
/// param holds a scene index for OpenScene, CloseScene and EndingAnirniq and defaults to 0; the
/// EndLevel case in Map does not read it.
/// </summary>
public class MapParam
{
	public MapParamType paramType;

	public int param;

	public MapParam(MapParamType _paramType, int _param = 0)
    {
		paramType = _paramType;
		param = _param;
    }
}
