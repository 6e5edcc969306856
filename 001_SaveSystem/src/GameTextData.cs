/*
 * Holds localized strings as an Odin-serialized asset made from the asset menu: a list of TextData
 * entries, each with an ID and one string per language, where GetText picks the string for the
 * language currently set on the text manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[System.Serializable]
[CreateAssetMenu(fileName = "NewGameTextData", menuName = "GameTextData", order = 1)]
public class GameTextData : SerializedScriptableObject {

    [SerializeField]
    public List<TextData> texts = new List<TextData>();

}

public struct TextData {
    public string ID;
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

    public TextData(string _textFR, string _textEN, string _textDE, string _textES, string _textPO) {
        ID = "";
        textFR = _textFR;
        textEN = _textEN;
        textDE = _textDE;
        textES = _textES;
        textPO = _textPO;
    }

    /// <summary>
    /// Only French, English, German, Spanish and Portuguese are matched; any other language falls
    /// back to the English text.
    /// </summary>
    public string GetText() {
        switch (R.get.textManager.lang) {
            case SystemLanguage.French:
            return textFR;

            case SystemLanguage.English:
            return textEN;

            case SystemLanguage.German:
            return textDE;

            case SystemLanguage.Spanish:
            return textES;

            case SystemLanguage.Portuguese:
            return textPO;

            default:
            return textEN;
        }
    }
}
