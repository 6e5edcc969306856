/*
 * Level 3 story state. Public flags record which steps the player has reached, and the SetOk
 * methods set them, some also updating the Taina scene. The scene list holds Taina's scene at
 * index 0, active from the start, and Woodruff's at index 1, inactive until opened. The FromSave
 * variants restore the same flags using the scene's save-restore calls, and OpenWoodruffFromSave
 * sets the scene active without showing the map.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class Level3 : Level
{
 public TainaSceneLevel3 sceneTaina { get; private set; }
 public WoodruffSceneLevel3 sceneWoodruff { get; private set; }

 public bool okMessage1Seen;
 public bool okMessage2Seen;
 public bool okMessage3Seen;
 public bool okOpenedWoodruff;
 public bool okIntroWoodruff;
 
 public bool okShardCans;
 public bool okShardLamp;
 public bool okShardBinoculars;
 public bool okEquipmentLeftBehind;
 public bool okLeadOnWoodruff;
 public bool okIntroTaina;
 public bool okIntroTainaFilms;
 public bool okShardFilm;
 public bool okShardCanisters;
 public bool okNegativeOnSammy;
 public bool okUnlockedLead;
 
 /// <summary>
 /// Message states are ordered values. ChangeMessage and ChangeMessageFromSave only ever move
 /// forward through them.
 /// </summary>
 public const int MESSAGE_BASE_V1 = 0;
 public const int MESSAGE_UNKNOWN_DISEASE_V2 = 1;
 public const int MESSAGE_SULUK_SAVED_V3 = 2;
 
 public int messageState;
 
 public override void Init()
 {
  ID = 3;

  base.Init();

  // Index 0 is cast to sceneTaina and index 1 to sceneWoodruff below. An 'as' cast gives null if a
  // scene has a different type.
  listScenes[0].activated = true;
  listScenes[1].activated = false;

  sceneTaina = listScenes[0] as TainaSceneLevel3;
  sceneWoodruff = listScenes[1] as WoodruffSceneLevel3;
 }

 public override void StartGame()
 {
  hasStarted = true;
  currentSceneID = 0;
  
  listScenes[currentSceneID].basePlanID = 0;
  
  base.StartGame();
 }

 #region SetOK Interactions

 public void SetOkIntroTaina()
 {
  okIntroTaina = true;
  sceneTaina.SetTainaOnLookAround();
 }
 
 public void SetOkIntroTainaFilms()
 {
  okIntroTainaFilms = true;
  sceneTaina.SetSammyOnSitToStand();
 }

 public void SetOkIntroTainaFilmsFromSave()
 {
  okIntroTainaFilms = true;
  sceneTaina.SetSammyOnSitToStandFromSave();
 }

 public void SetOkMessage1Seen()
 {
  okMessage1Seen = true;
 }

 public void SetOkMessage2Seen()
 {
  okMessage2Seen = true;
 }

 public void SetOkShardCans()
 {
  okShardCans = true;
 }

 public void SetOkShardLamp()
 {
  okShardLamp = true;
 }

 public void SetOkShardBinoculars()
 {
  okShardBinoculars = true;
 }

 public void ShowEquipmentTaina()
 {
  okEquipmentLeftBehind = true;
  sceneTaina.ShowEquipment();
 }

 public void SetOkLeadOnWoodruff()
 {
  okLeadOnWoodruff = true;
 }

 public void SetOkShardFilm()
 {
  okShardFilm = true;
  sceneTaina.DeactivateAllFilms();
 }
 
 public void SetOkShardFilmFromSave()
 {
  okShardFilm = true;
  sceneTaina.DeactivateAllFilmsFromSave();
 }

 public void SetOkShardCanisters()
 {
  okShardCanisters = true;
 }

 public void SetOkNegativeOnSammy()
 {
  okNegativeOnSammy = true;
 }

 public void SetOkUnlockedLead()
 {
  okUnlockedLead = true;
 }

 public void SetOkIntroWoodruff()
 {
  okIntroWoodruff = true;
 }

 /// <summary>
 /// Equal or lower states are ignored, so replaying an older message never rolls back. For example,
 /// at state 2, ChangeMessageFromSave(1) leaves it at 2. Reaching MESSAGE_SULUK_SAVED_V3 also puts
 /// the Taina scene in its final setup.
 /// </summary>
 public void ChangeMessageFromSave(int newState)
 {
  if (newState > messageState)
  {
   messageState = newState;
   if (newState == MESSAGE_SULUK_SAVED_V3)
   {
    sceneTaina.SetOnFinal();
   }
  }
 }
 
 public void ChangeMessage(int newState)
 {
  if (newState > messageState)
  {
   messageState = newState;
   if (newState == MESSAGE_SULUK_SAVED_V3)
   {
    sceneTaina.SetOnFinal();
   }
  }
 }
 
 /// <summary>
 /// Activates scene 1 and shows the map with an open-scene parameter for it.
 /// </summary>
 public void OpenWoodruff()
 {
  okOpenedWoodruff = true;
  sceneWoodruff.activated = true;
  R.get.level.map.Show(new MapParam(MapParamType.OpenScene, 1));
 }

 public void OpenWoodruffFromSave()
 {
  okOpenedWoodruff = true;
  sceneWoodruff.activated = true;
 }
 
 public void CloseWoodruff()
 {
  sceneWoodruff.activated = false;
  R.get.level.map.Show(new MapParam(MapParamType.CloseScene, 1));
 }

 /// <summary>
 /// Deactivates Taina's scene and shows the map with an end-level parameter.
 /// </summary>
 public void EndLevel()
 {
  listScenes[0].activated = false;
  R.get.level.map.Show(new MapParam(MapParamType.EndLevel, 0));
 }
 
 #endregion
}
