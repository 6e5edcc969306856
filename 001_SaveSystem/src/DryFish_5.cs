/*
 * Plays a sound and sets every fish under the sibling "Fishs" object swinging on its local X axis,
 * each on its own randomized coroutine. Init collects the fish once. ResolveCoroutine starts one
 * AnimFish per fish and does not wait for them, so EndAction fires 2.5 s in, wherever each swing
 * has reached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class DryFish_5 : InteractiveObject
{
    /// <summary>
    /// Filled in Init from the direct children of the sibling "Fishs" transform, so Init must run
    /// before ResolveCoroutine.
    /// </summary>
    private List<Transform> listFish;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        listFish = new List<Transform>();
        Transform fishs = this.transform.parent.Find("Fishs");
        for (int i = 0; i < fishs.childCount; i++)
        {
            listFish.Add(fishs.GetChild(i));
        }
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        PlaySound("DryFish");
        foreach (Transform fish in listFish)
        {
            StartCoroutine(AnimFish(fish));
        }
        yield return new WaitForSeconds(2.5f);
        EndAction();
    }

    private IEnumerator AnimFish(Transform fish)
    {
        float rotValue = 13f;

        // The amplitude lands between 9.1 and 16.9 degrees. Random.Range on ints returns 0 to 99,
        // so the sign flips in exactly half the cases.
        rotValue *= Random.Range(0.7f, 1.3f);
        if (Random.Range(0, 100) >= 50)
        {
            rotValue *= -1;
        }

        float time = 0.3f * Random.Range(0.7f, 1.3f);

        yield return new WaitForSeconds(Random.Range(0f, 0.2f));
        fish.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(rotValue, 0, 0)), time).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(time - 0.04f);

        // Each swing reverses and damps the last one: 12 becomes -8, then 4, and the final tween
        // returns to 0. Each wait is a little shorter than its tween, so the next swing starts
        // before the previous one settles.
        rotValue *= -2f / 3f;
        time = 0.75f * Random.Range(0.7f, 1.3f);
        fish.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(rotValue, 0, 0)), time).SetEase(Ease.InOutCubic);
        yield return new WaitForSeconds(time - 0.05f);


        rotValue *= -0.5f;
        time = 0.55f * Random.Range(0.7f, 1.3f);
        fish.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(rotValue, 0, 0)), 0.55f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(time - 0.06f);

        time = 0.38f * Random.Range(0.7f, 1.3f);
        fish.DOLocalRotateQuaternion(Quaternion.Euler(new Vector3(0, 0, 0)), 0.38f).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(0.5f);
    }
}
