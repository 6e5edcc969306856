/*
 * One dialogue line as serialized data: the speaker, a voice-over flag, the same text in five
 * languages, and token fields. GetText picks the text for the language currently set on
 * R.get.textManager, so callers need no language logic of their own.
 */
using System;
using UnityEngine;

[Serializable]
public struct LineData
{
    public string ID;
    public string perso;
    public bool isVO;

    [Multiline(3)]
    public string textFR;
    [Multiline(3)]
    public string textEN;
    [Multiline(3)]
    public string textDE;
    [Multiline(3)]
    public string textES;
    [Multiline(3)]
    public string textPO;

    public string token;
    public TokenActionType tokenAction;
    public int tokenShardID;
    public int tokenShardTotal;

    public LineData(string _perso, string _textFR, string _textEN, string _textDE, string _textES, string _textPO)
    {
        // Lines built through this constructor carry the ID "MISSING", a false voice-over flag and
        // no token action.
        this.ID = "MISSING";
        this.perso = _perso;
        this.textFR = _textFR;
        this.textEN = _textEN;
        this.textDE = _textDE;
        this.textES = _textES;
        this.textPO = _textPO;
        this.isVO = false;
        this.token = "";
        this.tokenAction = TokenActionType.None;
        this.tokenShardID = 0;
        this.tokenShardTotal = 0;
    }

    public string GetText()
    {
        switch (R.get.textManager.lang)
        {
            case UnityEngine.SystemLanguage.French:
                return this.textFR;
            case UnityEngine.SystemLanguage.English:
                return this.textEN;
            case UnityEngine.SystemLanguage.German:
                return this.textDE;
            case UnityEngine.SystemLanguage.Spanish:
                return this.textES;
            case UnityEngine.SystemLanguage.Portuguese:
                return this.textPO;
            // Any language without its own field, such as Italian, falls back to the English text.
            default:
                return this.textEN;
        }
    }
}
