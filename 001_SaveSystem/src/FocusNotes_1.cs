/*
 * Focus view that adds nothing to the base class beyond delegating Init.
 */
using DG.Tweening;
using UnityEngine;

public class FocusNotes_1 : Focus
{
    public override void Init(InteractiveObject _parentObject)
    {
        base.Init(_parentObject);
    }
}
