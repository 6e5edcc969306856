/*
 * Asset holding a scene's name texts, text entries and actions as lists, each of which starts out
 * empty rather than null.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;

[System.Serializable, CreateAssetMenu(fileName = "NewSceneData", menuName = "SceneData", order = 1)]
public class SceneData : SerializedScriptableObject
{
    [SerializeField]
    public List<TextData> names = new List<TextData>();

    public List<TextData> texts = new List<TextData>();

    public List<ActionData> actions = new List<ActionData>();
} // public class SceneData : SerializedScriptableObject
