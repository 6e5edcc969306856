/*
 * Tent interaction that unlocks "TokenTent" on resolve. Open and Close swap the door mesh on the
 * sibling "entry001" object. Init stores the door's starting mesh so that Close can restore it;
 * doorOpen is assigned from outside, as a public field.
 */
using UnityEngine;
using System.Collections;

public class Tent_4 : InteractiveObject
{
    public Mesh doorOpen;
    Mesh doorClose;
    MeshFilter meshDoor;

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        meshDoor = transform.parent.Find("entry001").GetComponent<MeshFilter>();
        // Reading MeshFilter.mesh gives this filter its own mesh instance; that instance is what
        // Close puts back.
        doorClose = meshDoor.mesh;
    }

    public override void Resolve()
    {
        base.Resolve();
    }

    public override IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(0.01f);

        yield return UnlockTokenFromScene("TokenTent", "", transform);

        DeactivateAndSave();
        EndAction();
    }

    public void Open()
    {
        meshDoor.mesh = doorOpen;
    }

    public void Close()
    {
        meshDoor.mesh = doorClose;
    }
}
