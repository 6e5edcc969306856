/*
 * Toggles a lantern between its lit and unlit objects each time it is used, playing a metal sound.
 * Init finds both objects as siblings by name and hides the unlit one, matching isOn starting
 * true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lantern_2 : InteractiveObject
{
    WoodruffSceneLevel1 parentSceneType;

    GameObject lanternOn;
    GameObject lanternOff;
    bool isOn = true;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        lanternOn = transform.parent.Find("LanternON").gameObject;
        lanternOff = transform.parent.Find("LanternOFF").gameObject;
        lanternOff.SetActive(false);
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);
        PlaySound("SmallMetal1");
        if (isOn)
        {
            lanternOn.SetActive(false);
            lanternOff.SetActive(true);
        }
        else
        {
            lanternOn.SetActive(true);
            lanternOff.SetActive(false);
        }

        // Flipped after the swap, so the next use reverses it.
        isOn = !isOn;

        EndAction();
    }
}
