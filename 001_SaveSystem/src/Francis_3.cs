/*
 * Plays token dialogue for Francis_3. For TokenEquipment it then calls level3.ShowEquipmentTaina
 * and completes the "MaterielBehind" objective. A true CheckPath ends the coroutine early and
 * skips EndActionToken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

public class Francis_3 : InteractiveCharacter {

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
                // This runs only after WaitForStep, so the equipment appears once the dialogue is
                // done.
                level3.ShowEquipmentTaina();
                CompleteObjective("MaterielBehind");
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
