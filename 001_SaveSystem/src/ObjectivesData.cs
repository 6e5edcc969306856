/*
 * Asset holding an editable list of ObjectiveData entries, created from the asset menu and
 * serialized through Odin.
 */
using UnityEngine;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[System.Serializable]
[CreateAssetMenu(fileName = "NewObjectivesData", menuName = "ObjectivesData", order = 1)]
public class ObjectivesData : SerializedScriptableObject {

    [SerializeField]
    public List<ObjectiveData> objs = new List<ObjectiveData>();

}
