/*
 * Holds an objective's text in five languages plus its level and scene as serializable data.
 * GetText returns the field that matches R.get.textManager's current language.
 */
using System;
using UnityEngine;

[Serializable]
public struct ObjectiveData
{
    public string ID;
    public int level;
    public string scene;

    [Multiline(3)]
    public string textEN;
    [Multiline(3)]
    public string textFR;
    [Multiline(3)]
    public string textDE;
    [Multiline(3)]
    public string textES;
    [Multiline(3)]
    public string textPO;

    public ObjectiveData(string _textFR, string _textEN, string _textDE, string _textES, string _textPO)
    {
        // ID, scene and level start empty or zero when the objective is built through this
        // constructor.
        this.ID = "";
        this.level = 0;
        this.scene = "";
        this.textFR = _textFR;
        this.textEN = _textEN;
        this.textDE = this.textFR;
        this.textES = this.textEN;
        this.textPO = this.textFR;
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
            // Languages outside the five cases, for example Japanese, get the English text.
            default:
                return this.textEN;
        }
    }
}
