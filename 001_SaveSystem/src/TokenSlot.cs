/*
 * Gathers the Token components under a slot object, sets them up as inventory tokens, and can hide
 * the slot's background and its first token.
 */
using System.Collections.Generic;
using UnityEngine;

public class TokenSlot : MonoBehaviour
{
    private bool multiple;

    private Token token;

    [HideInInspector] public List<Token> tokens;

    private SpriteRenderer background;

    public void Init()
    {
        background = transform.Find("Background").GetComponent<SpriteRenderer>();

        tokens = new List<Token>();
        tokens.AddRange(GetComponentsInChildren<Token>());

        foreach (Token t in tokens)
        {
            t.Init(null);
            t.fromInventory = true;
        }

        // Needs at least one child token; this first one is the token that Reset hides.
        token = tokens[0];
        if(tokens.Count>1)
        {
            multiple = true;
        }

        Reset();
    }

    public void Reset()
    {
        background.enabled = false;
        U.SetAlpha(background, 0f);

        token.HideInstant();
    }
}
