/*
 * Fire flare effect. The fire grows to 1.14 times its current scale, with the height stretched a
 * further 1.5 times, while a sound plays. It then eases back to the scale recorded in Init.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Playables;

public class Fire_3 : InteractiveObject
{
 private WoodruffSceneLevel1 parentSceneType;
 
 private Transform fire;
 private MeshRenderer meshFire;
 private Vector3 baseScale;
 private Vector4 baseNoise;

 public override void Init(Scene _currentScene)
 {
  base.Init(_currentScene);

  // The fire is a sibling named "Fire" under this object's parent. Init must run before
  // ResolveCoroutine uses fire or baseScale.
  fire = transform.parent.Find("Fire");
  meshFire = fire.GetComponent<MeshRenderer>();
  baseScale = fire.localScale;
  baseNoise = new Vector4(1f, 0.3f, 0.1f, 0f);
 }

 public override void Resolve()
 {
  base.Resolve();
 }

 public override System.Collections.IEnumerator ResolveCoroutine()
 {
  yield return new WaitForSeconds(0.1f);

  // Example: a scale of (1, 1, 1) becomes (1.14, 1.71, 1.14).
  Vector3 newScale = fire.localScale * 1.14f;

  newScale.y *= 1.5f;
  
  fire.DOScale(newScale, 0.45f).SetEase(Ease.InCubic);

  PlaySound("Fire");

  yield return new WaitForSeconds(0.25f);

  yield return new WaitForSeconds(0.17f);

  // The shrink starts 0.42 s after the grow tween began, just before that tween's 0.45 s duration
  // ends.
  fire.DOScale(baseScale, 0.6f).SetEase(Ease.OutQuad);

  yield return new WaitForSeconds(0.4f);

  yield return new WaitForSeconds(0.2f);

  EndAction();
 }
}
