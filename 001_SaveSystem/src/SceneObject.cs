/*
 * Base for objects placed in a scene: Scene.Init calls Init to store the owning scene and a typed
 * level reference, and Scene.Update calls CheckIfVisible each frame to record whether the fog
 * reveals the object.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class SceneObject : SerializedMonoBehaviour {

    [HideInInspector]
    public Scene parentScene;

    [HideInInspector]
    public bool forcedInvisible;
    [HideInInspector]
    public bool visibleInFog = false;

    [HideInInspector]
    public Level1 level1;
    [HideInInspector]
    public Level2 level2;
    [HideInInspector]
    public Level3 level3;
    [HideInInspector]
    public Level4 level4;
    [HideInInspector]
    public Level5 level5;
    [HideInInspector]
    public Level6 level6;

    public virtual void Init(Scene _currentScene) {
        parentScene = _currentScene;
        SetLevel();
    }

    /// <summary>
    /// Only the field matching the level ID is set, e.g. ID 3 fills level3; IDs outside 1 to 6 set
    /// none.
    /// </summary>
    public void SetLevel() {
        switch (parentScene.parentLevel.ID) { 
            case 1:
            level1 = parentScene.parentLevel as Level1;
            break;

            case 2:
            level2 = parentScene.parentLevel as Level2;
            break;

            case 3:
            level3 = parentScene.parentLevel as Level3;
            break;

            case 4:
            level4 = parentScene.parentLevel as Level4;
            break;

            case 5:
            level5 = parentScene.parentLevel as Level5;
            break;

            case 6:
            level6 = parentScene.parentLevel as Level6;
            break;
        }
    }

    public void CheckIfVisible() {
        if (forcedInvisible == true) {
            visibleInFog = false;
        } else {
            visibleInFog = parentScene.fog.CheckIfVisible(transform);
        }
    }
}
