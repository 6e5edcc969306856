/*
 * Sets up Woodruff's scene in level 3. Init caches the scene's props and holder transforms by
 * path, shows the Woodruff lap desk in place of the plain one and deactivates the Suluk character.
 * EndEnterScene plays the intro interaction until Level3.okIntroWoodruff is set. SwapSuluk
 * exchanges positions between the Suluk character and the SulukSick interaction, and
 * SetSulukReborn fires the reborn animator trigger on the sick model.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Sirenix.Serialization;
using Cinemachine;
using UnityEngine.Rendering.PostProcessing;

public class WoodruffSceneLevel3 : Scene
{
    /// <summary>
    /// Set in Init by casting parentLevel; EndEnterScene reads its okIntroWoodruff flag.
    /// </summary>
    [HideInInspector] public Level3 parentLevelType;

    GameObject barrel, desk, deskWoodruff;
    Transform holderWoodruff, holderSuluk, holderMarin4, holderInuit2, holderBarrel;
    GameObject barrel2, canon, rame;
    Transform holderBarrel2, holderCanon, holderRame;

    public override void Init()
    {
        base.Init();
        parentLevelType = parentLevel as Level3;
        // These transform.Find paths are relative to this scene. If a child is missing, Find
        // returns null and the .gameObject access throws.
        barrel = transform.Find("Objects/Barrel").gameObject;
        desk = transform.Find("Objects/Lapdesk").gameObject;
        deskWoodruff = transform.Find("Objects/LapdeskW").gameObject;
        canon = transform.Find("Objects/ChaloupeRoues2/Canon").gameObject;
        barrel2 = transform.Find("Objects/ChaloupeRoues2/Barrel").gameObject;
        rame = transform.Find("Objects/RameBarque").gameObject;
        holderWoodruff = transform.Find("Objects/HolderWoodruff");
        holderSuluk = transform.Find("Objects/HolderSuluk");
        holderMarin4 = transform.Find("Objects/HolderMarin4");
        holderInuit2 = transform.Find("Objects/HolderInuit2");
        holderBarrel = transform.Find("Objects/HolderBarrel");
        holderBarrel2 = transform.Find("Objects/HolderBarrel2");
        holderCanon = transform.Find("Objects/HolderCanon");
        holderRame = transform.Find("Objects/HolderRame");
        desk.SetActive(false);
        deskWoodruff.SetActive(true);
        dicoCharacters["Suluk"].Deactivate();
    }

    public override void EnterScene()
    {
        base.EnterScene();
    }

    public override void EndEnterScene()
    {
        base.EndEnterScene();

        // Runs after base.EndEnterScene and repeats on every entry until the level's intro flag is
        // set.
        if(!parentLevelType.okIntroWoodruff) dicoInteractions["Intro"].Resolve();
    }

    public override void OnEnterPlan()
    {
        base.OnEnterPlan();
    }

    public override void CheckEntryParams()
    {
        base.CheckEntryParams();
        // Replaces whatever list base.CheckEntryParams left with an empty one.
        entryParams = new List<string>();
    }

    public void SwapSuluk()
    {
        // Suluk takes both the position and the rotation of SulukSick, while SulukSick moves to
        // Suluk's old position and keeps its own rotation.
        Vector3 tempPos = dicoCharacters["Suluk"].transform.position;
        dicoCharacters["Suluk"].transform.position = dicoInteractions["SulukSick"].transform.position;
        dicoCharacters["Suluk"].transform.rotation = dicoInteractions["SulukSick"].transform.rotation;
        dicoInteractions["SulukSick"].transform.position = tempPos;
    }

    public void SetSulukReborn()
    {
         // Needs a Char_Suluk child with an Animator under the SulukSick interaction; otherwise
         // Find or GetComponent yields null and the call throws.
         dicoInteractions["SulukSick"].transform.Find("Char_Suluk").GetComponent<Animator>().SetTrigger("SetOnReborn");
    }
}
