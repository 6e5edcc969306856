/*
 * Sets up the level 1 Woodruff scene and keeps its interactions in step with Level1's state and
 * the current plan. Init activates plan 1, locks plan 2, deactivates the windows and registers
 * halo meshes in listFakeLights. SetOnState handles live state changes; SetOnStateFromSave reuses
 * them for restored states and also handles WOODRUFF_CLOSED. OnEnterPlan swaps the available
 * interactions: on plan 2 it offers the windows and either Window1 or the logbook, and on any
 * other plan it offers only William. EndEnterScene resolves "Intro" on every scene entry until
 * Level1's okIntroWoodruff is set.
 */
using UnityEngine;
using Shapes;
using DG.Tweening;
using TMPro;

public class WoodruffSceneLevel1 : Scene
{
    [HideInInspector] public Level1 parentLevelType;


    public override void Init()
    {
        //overrides
        base.Init();

        //current variables
        listPlans[1].activated = true;
        // Plan 2 stays locked until the STERN_ACCESS state.
        listPlans[2].activated = false;

        //interactive
        dicoInteractions["Window1"].Deactivate();
        // The windows become active only through OnEnterPlan on plan 2.
        dicoInteractions["Window2"].Deactivate();
        dicoInteractions["Window3"].Deactivate();
        dicoInteractions["Window4"].Deactivate();

        parentLevelType = (Level1)parentLevel;

        //suppression lumieres eBake
        listFakeLights.Add(transform.Find("Objects/Lantern1/Halo").GetComponent<MeshRenderer>());
        // Every path must exist under this scene, because Find returns null when it does not and
        // the GetComponent call would then throw.
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Barrel/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Barrel3/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Candle1/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Candle2/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Candle3/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Mobilier/Candle4/Halo").GetComponent<MeshRenderer>());
        listFakeLights.Add(transform.Find("Objects/Boat/Erebus/Erebus/Mobilier/wheel/Lantern3/Halo").GetComponent<MeshRenderer>());
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // Resolves "Intro" on every scene entry while the flag is still false.
        if (!parentLevelType.okIntroWoodruff)
            dicoInteractions["Intro"].Resolve();
    }


    public void SetOnState(int newState)
    {
        switch (newState)
        {
            // Unlocks plan 2 and sets the UI's shouldShowIntroRight flag.
            case Level1.STERN_ACCESS:
                listPlans[2].activated = true;
                R.get.ui.shouldShowIntroRight = true;

                break;
            case Level1.OPENED_WINDOW:
                dicoInteractions["Logbook"].Activate();
                break;
        }
    }

    public void SetOnStateFromSave(int newState)
    {
        switch (newState)
        {
            case Level1.STERN_ACCESS:
                SetOnState(newState);
                break;
            // On restore, Window1 also opens instantly, whereas the live case only enables the
            // logbook.
            case Level1.OPENED_WINDOW:
                ((Window_1)dicoInteractions["Window1"]).OpenInstant();
                dicoInteractions["Logbook"].Activate();
                break;
            // Has no live counterpart in SetOnState. On restore it casts the current level to
            // Level1, which throws if the level is another type, and closes Woodruff.
            case Level1.WOODRUFF_CLOSED:
                ((Level1)R.get.level).CloseWoodruffFromSave();
                break;
        }
    }


    public void SailorOnPistolAnim(string sailorName)
    {
        // Unknown sailor names are only logged.
        if (dicoCharacters.ContainsKey(sailorName))
        {
            dicoCharacters[sailorName].ShowBothHands();

            dicoCharacters[sailorName].animator.SetTrigger("SetOnPistol");

            // When a sailor other than Graham draws and okWeaponOfficer is not yet set, Graham
            // also gets SetOnCareful, so "Graham" must be present in dicoCharacters.
            if (sailorName != "Graham" && !parentLevelType.okWeaponOfficer)
                dicoCharacters["Graham"].animator.SetTrigger("SetOnCareful");
        }
        else Debug.Log("dicoCharacters doesn't contains " + sailorName);
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();

        if (currentPlanID == 2)
        {
            dicoInteractions["William"].Deactivate();
            dicoInteractions["Window2"].Activate();
            dicoInteractions["Window3"].Activate();
            // Window4 is re-enabled only while unseen, so once it has been seen it stays off on
            // plan 2.
            if(!((Window_1)dicoInteractions["Window4"]).seen)
                dicoInteractions["Window4"].Activate();

            // Window1 and Logbook are mutually exclusive: Window1 is offered before OPENED_WINDOW
            // and the logbook from then on.
            if (parentLevelType.levelState >= Level1.OPENED_WINDOW)
            {
                dicoInteractions["Logbook"].Activate();
                dicoInteractions["Window1"].Deactivate();
            }
            else
            {
                dicoInteractions["Logbook"].Deactivate();
                dicoInteractions["Window1"].Activate();
            }

        }
        else
        {
            // Any plan other than 2 disables all four windows and the logbook and offers William
            // instead.
            dicoInteractions["William"].Activate();
            dicoInteractions["Window1"].Deactivate();
            dicoInteractions["Window2"].Deactivate();
            dicoInteractions["Window3"].Deactivate();
            dicoInteractions["Window4"].Deactivate();
            dicoInteractions["Logbook"].Deactivate();
        }
    }

    public override void OnTweenToMap()
    {
        base.OnTweenToMap();
    }

    public override void OnSetOnMap()
    {
        base.OnSetOnMap();
    }
}
