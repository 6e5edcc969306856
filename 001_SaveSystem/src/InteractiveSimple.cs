/*
 * Makes a lightweight clickable scene object that plays a sound and marks itself seen when
 * clicked, with no freezing, dialog, notification or save step. It shares the cursor, collider and
 * fog-visibility handling of InteractiveObject, but its clicks are not reported to the interaction
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveSimple : SceneObject
{
    [HideInInspector] public bool okNextStep;
    [HideInInspector] public bool okFocusQuit;
    [HideInInspector] public bool seen;
    Collider col;
    public string name;
    [HideInInspector] public bool shouldExit;
    [HideInInspector] public Notif notif;
    [HideInInspector] public bool hasNotif;
    public string soundClip;
    public bool multiple;
    public int min = 1;
    public int max;

    public bool IsActive()
    {
        return (col != null && col.enabled);
    }

    /// <summary>
    /// Caches the collider only; no notification is created.
    /// </summary>
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        col = transform.GetComponent<Collider>();
    }

    #region MouseInteraction
    protected void OnMouseOver()
    {
        if (visibleInFog && !forcedInvisible && !R.get.level.freezeAction)
        {
            R.get.SetCursorClick();
        }
    }
    protected void OnMouseExit()
    {
        R.get.SetCursorBase();
    }

    public virtual void OnMouseDown()
    {
        if (!R.get.level.freezeAction && visibleInFog && !forcedInvisible)
        {
            Resolve();
        }
    }
    public virtual void OnMouseUp()
    {
    }
    #endregion

    private void Update()
    {


    }

    public virtual void Resolve()
    {
        if (multiple)
        {
            // Both bounds are ints, so the integer overload runs with an exclusive upper bound,
            // and max + 1 makes max reachable. For example, min 1 and max 3 pick 1, 2 or 3, which
            // is appended to soundClip to form the clip name.
            float rand = Random.Range(min, max + 1);
            R.get.audio.PlayOneShot(soundClip + rand);
        }
        else
        {
            R.get.audio.PlayOneShot(soundClip);
        }

        // Ends the action in the same call, so nothing stays locked after the click.
        EndAction();
    }

    public virtual IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(.01f);
        EndAction();
    }

    public IEnumerator WaitForStep()
    {
        while (!okNextStep)
        {
            yield return null;
        }
        okNextStep = false;
    }

    

    public void EndAction()
    {
        seen = true;
       
    }

    public void Deactivate()
    {
        if (!col)
        {
            Debug.Log("[InteractiveObject] Can't deactivate \"" + name + "\" because doesn't have a collider. Nothing will change.");
            return;
        }
        col.enabled = false;
    }

    public void Activate()
    {
        if (!col)
        {
            Debug.Log("Can't activate " + name + " because doesn't have a collider");
            return;
        }
        col.enabled = true;
    }

    public virtual void NextStep()
    {
        okNextStep = true;
    }

   

  

   

    #region Fog
    public void SetForcedInvisible(bool forced)
    {
        forcedInvisible = forced;
    }

    public virtual void Hide()
    {
        SetForcedInvisible(true);
        gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        SetForcedInvisible(false);
        gameObject.SetActive(true);
    }
    #endregion
}
