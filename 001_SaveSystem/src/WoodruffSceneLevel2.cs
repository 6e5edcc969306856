/*
 * Woodruff's scene in level 2. Init enables plans 0 and 1, leaves plan 2 off, caches four sled
 * trail transforms and registers the lantern halo as a fake light. On each entry it runs the Intro
 * interaction until the level passes the Woodruff intro state. The map callbacks shrink the trails
 * to zero when tweening to the map, hold them at zero while on it and grow them back to unit scale
 * on exit.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

public class WoodruffSceneLevel2 : Scene
{
 [HideInInspector] public Level2 parentLevelType;

 private Transform trail1;
 private Transform trail2;
 private Transform trail3;
 private Transform trail4;

 #region Init

 public override void Init()
 {
  base.Init();
  
  parentLevelType = parentLevel as Level2;
  
  listPlans[0].activated = true;
  listPlans[1].activated = true;
  
  listPlans[2].activated = false;
  
  trail1 = transform.Find("Objects/ChaloupeLuge1/Trail1");
  trail2 = transform.Find("Objects/ChaloupeLuge1/Trail2");
  trail3 = transform.Find("Objects/ChaloupeLuge2/Trail1");
  trail4 = transform.Find("Objects/ChaloupeLuge2/Trail2");
  
  listFakeLights.Add(transform.Find("Objects/ChaloupeLuge1/Lantern/LanternON/Halo").GetComponent<MeshRenderer>());
 }

 public override void EnterScene()
 {
  base.EnterScene();
 }

 public override void EndEnterScene()
 {
  base.EndEnterScene();

  // The states are compared by order, so any state below WOODRUFF_INTRO replays the intro.
  if (parentLevelType.levelState < Level2.WOODRUFF_INTRO)
  {
   dicoInteractions["Intro"].Resolve();
  }
 }

 public void SetOnState(int newState)
 {
  // Only WOODRUFF_OPENED has an effect here. Any other state leaves activated as it was, and the
  // save variant behaves the same way.
  if (newState == Level2.WOODRUFF_OPENED)
  {
   activated = true;
  }
 }

 public void SetOnStateFromSave(int newState)
 {
  if (newState == Level2.WOODRUFF_OPENED)
  {
   activated = true;
  }
 }
 
 #endregion

 public override void OnTweenToMap()
 {
  base.OnTweenToMap();

  trail1.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
  trail2.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
  trail3.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
  trail4.DOScale(0f, 0.25f).SetEase(Ease.InQuad);
 }

 public override void OnSetOnMap()
 {
  base.OnSetOnMap();

  trail1.localScale = Vector3.zero;
  trail2.localScale = Vector3.zero;
  trail3.localScale = Vector3.zero;
  trail4.localScale = Vector3.zero;
 }

 public override void OnExitMap()
 {
  base.OnExitMap();

  trail1.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
  trail2.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
  trail3.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
  trail4.DOScale(1f, 0.25f).SetEase(Ease.OutQuad);
 }
}
