/*
 * Answers any token by playing the dialogue keyed by its name after 0.01 s. The token action ends
 * unless CheckPath returns true, which stops the coroutine first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Qumaq_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);

        if (CheckPath(token)) yield break;
        ShowDialogFrom(token);
        yield return WaitForStep();
        EndActionToken();
    }
}
