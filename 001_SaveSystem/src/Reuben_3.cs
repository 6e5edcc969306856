/*
 * Plays token dialogue for Reuben_3. TokenEquipment also closes mind mode, has level3 show the
 * equipment, completes the "MaterialBehind" objective and sets a notification on the scene button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Reuben_3 : InteractiveCharacter {

    public override void Init(Scene _currentScene) {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token) {

        yield return new WaitForSeconds(0.01f);
        switch (token) {

            // cas dialogue différent
            case ("TokenEquipment"):
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                // These steps come after WaitForStep, so they only happen once the whole dialogue
                // has played.
                HideMindMode();
                level3.ShowEquipmentTaina();
                CompleteObjective("MaterialBehind");
                R.get.ui.buttonScene.SetNotif(true, true);
                break;

            default:
                if (CheckPath(token)) yield break;
                ShowDialogFrom(token);
                yield return WaitForStep();
                break;
        }
        EndActionToken();
    }
}
