/*
 * Holds the progress of a level whose first two scenes are Taina's and Woodruff's: one increasing
 * levelState, several flags and the list of sailors at the pistol. Every state change goes through
 * SetState or SetStateFromSave, which pass the new state to both scenes before storing it. Opening
 * and closing Woodruff's scene toggles its activated flag, raises the state and shows the map,
 * while CloseWoodruffFromSave only clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using DG.Tweening;

public class Level1 : Level
{
    #region States
    [HideInInspector] public TainaSceneLevel1 sceneTaina;
    [HideInInspector] public WoodruffSceneLevel1 sceneWoodruff;

    [HideInInspector] public bool okIntroWoodruff;

    [HideInInspector] public bool okWeaponOfficer;
    [HideInInspector] public bool okLogbookOnWoodruf;

    [HideInInspector] public bool okSurvivorsOnReuben;

    [HideInInspector] public List<string> listPistolSailors;

    /// <summary>
    /// Callers compare these with &gt;= and &lt;, so their numeric order carries meaning.
    /// </summary>
    public const int TAINA_BASE = 0;
    public const int TAINA_OK_INTRO = 1;
    public const int TAINA_ON_BOAT = 2;
    public const int PULLEY_UP = 3;
    public const int CLICK_SKULLS = 4;
    public const int WOODRUFF_OPENED = 5;
    public const int STERN_ACCESS = 6;
    public const int OPENED_WINDOW = 7;
    public const int OFFICER_TREASON = 8;
    public const int WOODRUFF_CLOSED = 9;

    [HideInInspector] public int levelState;
    #endregion



    public override void Init()
    {
        base.Init();
        //Opened scenes
        listScenes[0].activated = true;
        listScenes[1].activated = false;

        // The as casts give null if scene 0 or 1 is not of the expected type.
        sceneTaina = listScenes[0] as TainaSceneLevel1;
        sceneWoodruff = listScenes[1] as WoodruffSceneLevel1;

        listPistolSailors = new List<string>();
    }

    public override void StartGame()
    {
        currentSceneID = 0;
        base.StartGame();
    }



    public void SetState(int newState)
    {

        // Only forward moves take effect: at PULLEY_UP (3), SetState(2) or SetState(3) changes
        // nothing. Both scenes are told before levelState is updated, so it still holds the old
        // value while SetOnState runs.
        if (newState > levelState) 
        {
            sceneTaina.SetOnState(newState);
            sceneWoodruff.SetOnState(newState);
            levelState = newState;
        }

    }

    public void SetStateFromSave(int newState)
    {
        if(newState > levelState)
        {
            sceneTaina.SetOnStateFromSave(newState);
            sceneWoodruff.SetOnStateFromSave(newState);
            levelState = newState;
        }
    }



    public void SetOkIntroWoodruff()
    {
        okIntroWoodruff = true;
    }


    public void SetOkWeaponOfficer()
    {
        okWeaponOfficer = true;
        // Graham's animation plays here without adding him to listPistolSailors, so
        // RefreshPistolSailorsAnimation does not replay it.
        sceneWoodruff.SailorOnPistolAnim("Graham");
    }

    public void SetSailorOnPistol(string sailorName)
    {
        // Duplicates are kept, and RefreshPistolSailorsAnimation replays each entry.
        listPistolSailors.Add(sailorName);
        sceneWoodruff.SailorOnPistolAnim(sailorName);
    }



    public void SetOkLogbookOnWoodruff()
    {
        okLogbookOnWoodruf = true;
    }



    public void SetOkSurvivorsOnReuben()
    {
        okSurvivorsOnReuben = true; 
    }

    public void OpenWoodruff()
    {
        sceneWoodruff.activated = true;
        SetState(WOODRUFF_OPENED);
        R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
    }


    public void CloseWoodruff()
    {
        sceneWoodruff.activated = false;
        SetState(WOODRUFF_CLOSED);
        R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 1));
    }

    public void CloseWoodruffFromSave()
    {
        // Only the activated flag is cleared: there is no state change and no map display.
        sceneWoodruff.activated = false;
    }

    public void EndLevel()
    {
        listScenes[0].activated = false;
        R.get.level.map.Show(new MapParam(MapParamType.EndLevel, 0));
    }





    //SailorsPistol
    public void RefreshPistolSailorsAnimation()
    {
        foreach(string item in listPistolSailors)
        {
            sceneWoodruff.SailorOnPistolAnim(item);
        }
    }



}
