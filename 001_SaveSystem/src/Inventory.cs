/*
 * Holds the inventory view's child references and resets its line alpha. Init must run before use
 * and expects children named Background, Stars and ButtonQuit, with a BoxCollider on Background.
 */
using DG.Tweening;
using UnityEngine;

public class Inventory : MonoBehaviour
{

    SpriteRenderer background;
    ParticleSystem stars;
    UIButton buttonQuit;
    bool isOn;
    Constellation currentConstellation;
    BoxCollider col;
    Vector3 constellationBasePos;
    float currentAlphaLine;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();
        stars = transform.Find("Stars").GetComponent<ParticleSystem>();
        buttonQuit = transform.Find("ButtonQuit").GetComponent<UIButton>();
        buttonQuit.Init();
        col = background.transform.GetComponent<BoxCollider>();
        currentAlphaLine = 0f;
    }
}
