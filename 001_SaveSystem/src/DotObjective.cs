using DG.Tweening;
using UnityEngine;

/// <summary>
/// One objective of the level on the constellation: a star with its CartelObjective label in a
/// "Cartel" child. Show draws it from the objective's state: bright when active, dimmed when
/// completed, not at all while still locked.
/// </summary>
public class DotObjective : MonoBehaviour
{
    /// <summary>
    /// Full objective key, e.g. "Level1_BoardShip"; ObjectiveManager links objectives through it.
    /// </summary>
    public string ID;
    [HideInInspector] public Objective obj;

    private SpriteRenderer dot;
    private CartelObjective cartel;

    public void Init()
    {
        dot = transform.GetComponent<SpriteRenderer>();
        cartel = transform.Find("Cartel").GetComponent<CartelObjective>();
        cartel.Init();
    }

    /// <summary>
    /// Runs once the objectives are loaded; obj is the same instance ObjectiveManager updates, so
    /// Show always reads the current state.
    /// </summary>
    public void Setup()
    {
        obj = R.get.level.objs.GetObj(ID);
        cartel.Setup(R.get.textManager.GetObj(ID), R.get.ui.GetMainColor(obj.scene));
    }

    public void Show()
    {
        if (obj.completed)
        {
            dot.enabled = true;
            dot.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuad);
            cartel.ShowCompleted();
        }
        else if (obj.activated)
        {
            dot.enabled = true;
            dot.DOFade(1f, 0.3f).SetEase(Ease.OutQuad);
            cartel.ShowActive();
        }
    }

    public void Hide()
    {
        dot.DOFade(0f, 0.15f).SetEase(Ease.InQuad);
        cartel.Hide();
    }

    public void HideInstant()
    {
        dot.enabled = false;
        U.SetAlpha(dot, 0f);
        cartel.HideInstant();
    }
}
