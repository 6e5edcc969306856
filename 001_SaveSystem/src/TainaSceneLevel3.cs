using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camp scene for Taina in this chapter; hides or shows scenery according to story progress.
/// </summary>
public class TainaSceneLevel3 : Scene {
    [HideInInspector]
    public Level3 parentLevelType;

    // décor
    private List<GameObject> listPiquets;
    private GameObject films;

    // objectifs
    private GameObject bobines;
    private GameObject binoculars;
    private GameObject lamp;
    private GameObject cans;
    private GameObject matosBarque; // radeau

    private GameObject inukshuk;
    private GameObject inukshuk2;

    // feu de camp
    private GameObject halo;

    public override void Init() {
        base.Init();

        // récupération du level parent
        parentLevelType = parentLevel as Level3;

        // désactivation de chaque piquet
        listPiquets = new List<GameObject>();
        // Every stake under this node starts hidden; a missing node throws here, since Find
        // returns null.
        Transform parentPiquets = transform.Find("Objects/Installation_pellicules/Piquets");
        for (int i = 0; i < parentPiquets.childCount; i++) {
            listPiquets.Add(parentPiquets.GetChild(i).gameObject);
            // Index i matches the child order, so listPiquets[i] is the child just added.
            listPiquets[i].SetActive(false);
        }

        // désactivation des films
        films = transform.Find("Objects/Installation_pellicules/Films").gameObject;
        films.SetActive(false);

        // désactivation des bobines
        bobines = transform.Find("Objects/Bobines").gameObject;
        bobines.SetActive(false);

        // can's
        cans = transform.Find("Objects/Conserves").gameObject;
        cans.SetActive(false);

        // binoculars
        binoculars = transform.Find("Objects/Jumelles").gameObject;
        binoculars.SetActive(false);

        // lamp
        lamp = transform.Find("Objects/Lampe").gameObject;
        lamp.SetActive(false);

        // radeau
        matosBarque = transform.Find("Objects/MatosBarque").gameObject;
        matosBarque.SetActive(false);

        // inukshuk
        inukshuk = transform.Find("Objects/Inukshuk").gameObject;

        // The second inukshuk stays hidden until SetOnFinal swaps it in for the first.
        inukshuk2 = transform.Find("Objects/Inukshuk2").gameObject;
        inukshuk2.SetActive(false);

        // halo
        halo = transform.Find("Objects/Feu_de_camp/halo").gameObject;

        // on repasse en world
        listPlans[1].activated = true;

        // quelques petites setups
        listPiquets[0].SetActive(true);
        // Stakes 0 and 5 stay visible from the start, so the node needs at least six children or
        // this throws.
        listPiquets[5].SetActive(true);
    }

    public override void EndEnterScene() {
        base.EndEnterScene();

        // intro level
        if(parentLevelType.messageState == Level3.MESSAGE_BASE_V1 && !parentLevelType.okIntroTaina) {
            dicoInteractions["Intro"].Resolve();
        }
        if(parentLevelType.messageState == Level3.MESSAGE_SULUK_SAVED_V3 && !parentLevelType.okIntroTainaFilms) {
            dicoInteractions["Intro"].Resolve();
        }
    }
    #region Custom

    public void SetTainaOnLookAround() {
        dicoCharacters["Taina"].animator.SetTrigger("SetOnLookAround");
    }

    public void SetSammyOnSitToStand() {
        StartCoroutine(AnimSammyOnSitToStand());
    }

    /// <summary>
    /// Restoring from a save skips the timed message and shows the stick at once.
    /// </summary>
    public void SetSammyOnSitToStandFromSave() {
        dicoCharacters["Sammy"].animator.SetTrigger("SetOnSitToStand");
        (dicoCharacters["Sammy"] as Sammy_3).ShowStick();
    }

    /// <summary>
    /// The message shows for 3.4 s, then the stick appears 3.3 s later, 6.7 s after the trigger.
    /// </summary>
    IEnumerator AnimSammyOnSitToStand() {
        dicoCharacters["Sammy"].animator.SetTrigger("SetOnSitToStand");
        (dicoCharacters["Sammy"] as Sammy_3).ShowMessage();
        yield return new WaitForSeconds(3.4f);
        (dicoCharacters["Sammy"] as Sammy_3).HideMessage();
        yield return new WaitForSeconds(3.3f);
        (dicoCharacters["Sammy"] as Sammy_3).ShowStick();
    }
    public void ShowEquipment() {
        lamp.SetActive(true);
        binoculars.SetActive(true);
        cans.SetActive(true);
    }

    public void DeactivateAllFilms() {
        foreach (Film_3 film in films.transform.GetComponentsInChildren<Film_3>()) film.Deactivate();
    }

    // on ne check pas si la pellicule est active pour toutes les désactiver (cas où on save l'état
    // précédent à la pellicule)
    public void DeactivateAllFilmsFromSave() {
        // Same body as DeactivateAllFilms; it is kept as a separate entry point for restoring from
        // a save.
        foreach (Film_3 film in films.transform.GetComponentsInChildren<Film_3>()) film.Deactivate();
    }

    /// <summary>
    /// Ajoute les enfants manquants à la scène
    /// Remplace l'inukshuk par le second
    /// </summary>
    public void SetOnFinal() {
        // Shows every stake, including those hidden at Init.
        for (int i = 0; i < listPiquets.Count; i++) {
            listPiquets[i].SetActive(true);
        }

        bobines.SetActive(true);
        matosBarque.SetActive(true);
        films.SetActive(true);

        inukshuk.SetActive(false);
        inukshuk2.SetActive(true);
    }
    
    /// <summary>
    /// on interaction sur le plan 
    /// </summary>
    public override void OnEnterPlan() {
        base.OnEnterPlan();
    }


    /// <summary>
    /// on entre en mindMode
    /// </summary>
    public override void OnEnterMindMode() {
        // The campfire halo is hidden while in mind mode and restored on exit.
        base.OnEnterMindMode();

        // halo off
        halo.SetActive(false);
    }

    /// <summary>
    /// on sort du mindMode
    /// </summary>
    public override void OnExitMindMode() {
        base.OnExitMindMode();

        // halo on
        halo.SetActive(true);
    }


    #endregion

    public override void CheckEntryParams() {
        base.CheckEntryParams();
        // pas de params d'entrée
        entryParams = new List<string>();
    }
}
