/*
 * Makes a scene's miniature clickable on the level map: Init finds the owning Scene in the parent
 * and switches the collider off, Scene turns it on and off around map transitions, and a click
 * passes the scene's ID to the map. Hovering changes the cursor.
 */
using UnityEngine;

public class SceneMapCollider : MonoBehaviour {

    private Scene parentScene;
    private Collider col;

    public void Init() {	
        parentScene = transform.parent.GetComponent<Scene>();
        col = transform.GetComponent<Collider>();
        Deactivate();
    }

    public void Deactivate() {
        col.enabled = false;
    }

    public void Activate() {
        col.enabled = true;
    }

    private void OnMouseDown() {
        if (R.get.state == GameState.LEVEL) {
            R.get.interactionManager.HasClickedOnSomething();
        }
        // OnClick runs in every game state. Only the click notification depends on being in LEVEL
        // state.
        OnClick();
    }

    public virtual void OnClick() {
        R.get.level.map.ClickOnButtonScene2(parentScene.ID);
    }

    protected virtual void OnMouseOver() {
        R.get.SetCursorClick();
    }

    protected virtual void OnMouseExit() {
        R.get.SetCursorBase();
    }
}
