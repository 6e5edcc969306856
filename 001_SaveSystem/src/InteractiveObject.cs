/*
 * Makes a clickable scene object. When it is clicked while actions aren't frozen and fog doesn't
 * hide it, it freezes the camera, scene changes and actions, hides the HUD and runs a resolve
 * coroutine that subclasses can override. That coroutine drives numbered dialog lines whose IDs
 * are built from the level, scene and object names. Each line's token action is applied before the
 * line is shown, and the coroutine waits between lines on the okNextStep flag that NextStep sets.
 * EndAction closes a resolution: it lifts the freezes, restores the HUD, refreshes notifications
 * and saves the game. Other helpers forward token, focus, objective, sound and visibility requests
 * to the shared managers reached through R.get.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractiveObject : SceneObject
{
    /// <summary>
    /// Handshake flag: NextStep sets it and WaitForStep consumes it, so one NextStep call releases
    /// one wait.
    /// </summary>
    [HideInInspector] public bool okNextStep;
    /// <summary>
    /// Same handshake as okNextStep, set by HasQuitFocus and consumed by WaitForQuitFocus.
    /// </summary>
    [HideInInspector] public bool okFocusQuit;
    /// <summary>
    /// Set to true by EndAction when a resolution finishes; nothing in this class sets it back to
    /// false.
    /// </summary>
    [HideInInspector] public bool seen;
    /// <summary>
    /// Cached in Init and null when the object has no Collider, a case the activation helpers and
    /// IsActive check for.
    /// </summary>
    Collider col;

    public string name;
    [HideInInspector] public bool shouldExit;
    [HideInInspector] public Notif notif;
    /// <summary>
    /// Recomputed by CheckShowNotif from the collider, the forced-hidden flag and the active state.
    /// </summary>
    [HideInInspector] public bool hasNotif;
    public float offsetNotif;

    /// <summary>
    /// True only when a collider was found and is currently enabled, so after Deactivate the object
    /// reports inactive.
    /// </summary>
    public bool IsActive()
    {
        return (col != null && col.enabled);
    }

    /// <summary>
    /// Caches the collider before InitNotif runs; Init must be called before any method that reads
    /// col.
    /// </summary>
    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
        col = transform.GetComponent<Collider>();
        InitNotif();
    }

    /// <summary>
    /// Creates one notification instance per object from the shared prefab, parents it under the UI
    /// holder and names it after this object. HideInstant runs after Init so the notification
    /// starts invisible.
    /// </summary>
    public virtual void InitNotif()
    {
        notif = Instantiate(R.get.ui.baseObjectNotif).GetComponent<Notif>();
        notif.transform.parent = R.get.ui.objectNotifHolder;
        notif.transform.name = this.name;
        notif.Init();
        notif.HideInstant();
    }

    #region MouseInteraction
    /// <summary>
    /// Shows the click cursor only under the same conditions that OnMouseDown uses to allow
    /// Resolve.
    /// </summary>
    protected void OnMouseOver()
    {
        if (visibleInFog && !forcedInvisible && !R.get.level.freezeAction)
        {
            R.get.SetCursorClick();
        }
    }
    /// <summary>
    /// Resets the cursor on every exit, even when OnMouseOver never switched it.
    /// </summary>
    protected void OnMouseExit()
    {
        R.get.SetCursorBase();
    }

    public virtual void OnMouseDown()
    {
        // The click is reported whenever the state is GameState.LEVEL, even if the action below is
        // refused because of freeze or fog.
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        // Resolve sets the action freeze itself, so further clicks are ignored here until
        // EndAction lifts it.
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

    /// <summary>
    /// Locks camera movement, scene changes and actions, and hides the HUD, before registering this
    /// object as the current action. An override of ResolveCoroutine must reach EndAction, or these
    /// locks stay on.
    /// </summary>
    public virtual void Resolve()
    {
        R.get.cameraManager.FreezeMove();
        R.get.level.FreezeSceneChange();
        R.get.level.FreezeActions();
        R.get.ui.HideHUD();
        R.get.interactionManager.SetCurrentAction(this);
        StartCoroutine(ResolveCoroutine());
    }

    /// <summary>
    /// Default resolution: waits 0.01 seconds, then ends the action. Subclasses can override it to
    /// run their own dialog and focus steps.
    /// </summary>
    public virtual IEnumerator ResolveCoroutine()
    {
        yield return new WaitForSeconds(.01f);
        EndAction();
    }

    /// <summary>
    /// Polls once per frame until NextStep sets okNextStep, then clears the flag. If the flag is
    /// already set, the wait ends at once without yielding.
    /// </summary>
    public IEnumerator WaitForStep()
    {
        while (!okNextStep)
        {
            yield return null;
        }
        okNextStep = false;
    }

    /// <summary>
    /// Same polling as WaitForStep, driven by HasQuitFocus.
    /// </summary>
    public IEnumerator WaitForQuitFocus()
    {
        while (!okFocusQuit)
        {
            yield return null;
        }
        okFocusQuit = false;
    }

    /// <summary>
    /// Undoes each lock set by Resolve, marks the object seen, hides any dialog and refreshes the
    /// character notifications of the current scene. The save is written last, after all of these.
    /// </summary>
    public void EndAction()
    {
        seen = true;
        R.get.ui.HideDialog();
        R.get.cameraManager.AllowMove();
        R.get.level.AllowSceneChange();
        R.get.level.AllowActions();
        R.get.ui.ShowHUD();
        R.get.level.currentScene.CheckPersoNotifs();
        R.get.save.SaveGameStateToHardDrive("End Action");
    }

    /// <summary>
    /// Toggles the collider silently when it exists and does nothing when it doesn't; unlike
    /// Deactivate, it logs nothing.
    /// </summary>
    public void DeactivateAndSave()
    {
        if(col) col.enabled = false;
    }

    public void ActivateAndSave()
    {
        if (col) col.enabled = true;
    }

    /// <summary>
    /// Logs and leaves the state unchanged when there is no collider.
    /// </summary>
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

    #region DialogAction
    public virtual void NextStep()
    {
        okNextStep = true;
    }

    public virtual void HasQuitFocus()
    {
        okFocusQuit = true;
    }

    /// <summary>
    /// Builds a line ID from the level ID, the scene object's name and this object's name. For
    /// level 1, scene Hall, object Door and number 3, this gives Level1_Hall_Door+3.
    /// </summary>
    public string GetIDText(int number)
    {
        return "Level" + parentScene.parentLevel.ID + "_" + parentScene.transform.name + "_" + name + "+" + number;
    }

    /// <summary>
    /// Inserts the extra id before the number: with id open, the same example gives
    /// Level1_Hall_Door_open+3.
    /// </summary>
    public string GetIDText(string id, int number)
    {
        return "Level" + parentScene.parentLevel.ID + "_" + parentScene.transform.name + "_" + name + "_" + id + "+" + number;
    }

    /// <summary>
    /// Builds the same prefix as GetIDText(id, number) without the +number suffix. Appending +n to
    /// it gives exactly what the ForceID methods build from a fullID.
    /// </summary>
    public string GetIDTextWithoutNumber(string id)
    {
        return "Level" + parentScene.parentLevel.ID + "_" + parentScene.transform.name + "_" + name + "_" + id;
    }

    /// <summary>
    /// Hides the mind mode unless the line is voice-over, then applies the line's token action
    /// (add, cross-scene add, shard or remove), and only then displays the dialog. The three add
    /// actions also hide the mind mode if it is on, even for voice-over lines; Remove leaves it as
    /// it is.
    /// </summary>
    public void ShowDialog(int number)
    {
        string idText = GetIDText(number);
        if (!R.get.textManager.GetLine(idText).isVO)
        {
            HideMindMode();
        }

        #region Token
        if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockToken(R.get.textManager.GetLine(idText).token, idText);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
        {
            LockToken(R.get.textManager.GetLine(idText).token);
        }
        #endregion

        R.get.ui.ShowDialog(idText);
    }

    /// <summary>
    /// Same sequence as ShowDialog(int), with the ID built from id and number; number defaults to
    /// 0.
    /// </summary>
    public void ShowDialog(string id, int number = 0)
    {
        string idText = GetIDText(id, number);

        if (!R.get.textManager.GetLine(idText).isVO)
        {
            HideMindMode();
        }

        #region Token
        if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockToken(R.get.textManager.GetLine(idText).token, idText);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
        {
            LockToken(R.get.textManager.GetLine(idText).token);
        }
        #endregion

        R.get.ui.ShowDialog(idText);
    }

    /// <summary>
    /// Treats id as a complete prefix and appends only +number, skipping the level, scene and
    /// object parts.
    /// </summary>
    public void ShowDialogForceID(string id, int number)
    {
        string idText = id + "+" + number;
        if (!R.get.textManager.GetLine(idText).isVO)
        {
            HideMindMode();
        }
        #region Token
        if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockToken(R.get.textManager.GetLine(idText).token, idText);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
        {
            if (R.get.ui.mindMode.isOn)
            {
                HideMindMode();
            }
            UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
        }
        else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
        {
            LockToken(R.get.textManager.GetLine(idText).token);
        }
        #endregion

        R.get.ui.ShowDialog(idText);
    }


    /// <summary>
    /// Unlocks the given token instead of reading the line's token action, and does so before the
    /// mind-mode check; true is passed on to the UI's ShowDialog.
    /// </summary>
    public void ShowDialogAddToken(int number, string tokenName)
    {
        string idText = GetIDText(number);


        UnlockToken(tokenName, idText);

        if (!R.get.textManager.GetLine(idText).isVO)
        {
            HideMindMode();
        }
        R.get.ui.ShowDialog(idText, true);
    }

    /// <summary>
    /// Same as the int overload, with the ID built from id and number.
    /// </summary>
    public void ShowDialogAddToken(string id, int number, string tokenName)
    {
        string idText = GetIDText(id, number);
        UnlockToken(tokenName, idText);

        if (!R.get.textManager.GetLine(idText).isVO)
        {
            HideMindMode();
        }

        R.get.ui.ShowDialog(idText, true);
    }

    /// <summary>
    /// Starts the line sequence at number as a coroutine and returns at once. A caller can wait for
    /// the whole sequence with WaitForStep, which the final okNextStep = true releases.
    /// </summary>
    public void ShowDialogFrom(string id, int number = 0)
    {
        StartCoroutine(AnimShowDialogFrom(number, id));
    }

    /// <summary>
    /// An empty id makes the coroutine use the GetIDText(number) form.
    /// </summary>
    public void ShowDialogFrom(int number = 0)
    {
        StartCoroutine(AnimShowDialogFrom(number, ""));
    }

    public void ShowDialogFromTo(int from, int to)
    {
        StartCoroutine(AnimShowDialogFromTo(from, to, ""));
    }

    public void ShowDialogFromTo(string id, int from, int to)
    {
        StartCoroutine(AnimShowDialogFromTo(from, to, id));
    }

    public void ShowDialogForceIDFrom(string id, int number = 0)
    {
        StartCoroutine(AnimShowDialogForceIDFrom(id, number));
    }

    public void ShowDialogForceIDFromTo(string id, int from, int to)
    {
        StartCoroutine(AnimShowDialogForceIDFromTo(id, from, to));
    }

    /// <summary>
    /// Shows consecutive lines from baseNumber until the following number has no line, waiting for
    /// NextStep between lines.
    /// </summary>
    IEnumerator AnimShowDialogFrom(int baseNumber, string id)
    {
        int number = baseNumber;
        bool stop = false;
        string idText;

        // In limit-dialog debug mode, applies the token action of every line from number up to 99,
        // stopping at the first missing one, so tokens unlock as if the whole sequence had played.
        // stop then limits the loop below to showing a single line.
        if (DebugMenu.DEBUG_LIMITDIALOG)
        {
            for (int i = number; i < 100; i++)
            {
                idText = id == "" ? GetIDText(i) : GetIDText(id, i);
                if (R.get.textManager.GetLine(idText).ID == "MISSING")
                {
                    break;
                }
                else
                {
                    #region Token
                    if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
                    {
                        UnlockToken(R.get.textManager.GetLine(idText).token, idText);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
                    {
                        UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
                    {
                        UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
                    {
                        LockToken(R.get.textManager.GetLine(idText).token);
                    }
                    #endregion
                }
            }
            stop = true;
        }


        idText = id == "" ? GetIDText(number) : GetIDText(id, number);
        if (R.get.textManager.GetLine(idText).ID == "MISSING")
        {
            stop = true;
        }



        // The first line is shown even if its lookup returned MISSING, because the do-while body
        // runs before stop is tested.
        do
        {
            if (id == "")
            {
                ShowDialog(number);
            }
            else
            {
                ShowDialog(id, number);
            }

            // Blocks until NextStep; WaitForStep clears the flag, so the next line waits for a
            // fresh NextStep.
            yield return WaitForStep();
            number++;

            if (DebugMenu.DEBUG_LIMITDIALOG)
            {
                // stop is already true in this mode, so the loop ends after one line whatever this
                // lookup returns.
                number = 100;
            }

            idText = id == "" ? GetIDText(number) : GetIDText(id, number);
            if (R.get.textManager.GetLine(idText).ID == "MISSING")
            {
                stop = true;
            }
        } while(!stop);

        // Leaves okNextStep set, so a coroutine waiting on WaitForStep for the whole sequence
        // resumes immediately.
        okNextStep = true;
    }

    /// <summary>
    /// Same as AnimShowDialogFrom, but the sequence also ends once number passes to, and the debug
    /// pre-pass covers baseNumber through to.
    /// </summary>
    IEnumerator AnimShowDialogFromTo(int baseNumber, int to, string id)
    {
        int number = baseNumber;
        bool stop = false;
        string idText;

        if (DebugMenu.DEBUG_LIMITDIALOG)
        {
            for (int i = number; i < to + 1; i++)
            {

                idText = id == "" ? GetIDText(i) : GetIDText(id, i);
                if (R.get.textManager.GetLine(idText).ID == "MISSING")
                {
                    break;
                }
                else
                {
                    #region Token
                    if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
                    {
                        UnlockToken(R.get.textManager.GetLine(idText).token, idText);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
                    {
                        UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
                    {
                        UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
                    {
                        LockToken(R.get.textManager.GetLine(idText).token);
                    }
                    #endregion
                }
            }
            stop = true;
        }

        idText = id == "" ? GetIDText(number) : GetIDText(id, number);
        if (R.get.textManager.GetLine(idText).ID == "MISSING")
        {
            stop = true;
        }


        do
        {
            if (id == "")
            {
                ShowDialog(number);
            }
            else
            {
                ShowDialog(id, number);
            }

            yield return WaitForStep();
            // After line to is shown, number becomes to + 1 and the loop condition ends the
            // sequence even if that line exists.
            number++;

            if (DebugMenu.DEBUG_LIMITDIALOG)
            {
                number = 100;
            }

            idText = id == "" ? GetIDText(number) : GetIDText(id, number);
            if (R.get.textManager.GetLine(idText).ID == "MISSING")
            {
                stop = true;
            }
        } while(!stop && number <= to);

        okNextStep = true;
    }


    /// <summary>
    /// ForceID variant: the IDs are fullID plus +number, with the same stepping, look-ahead and
    /// debug pre-pass.
    /// </summary>
    IEnumerator AnimShowDialogForceIDFrom(string fullID, int baseNumber)
    {
        int number = baseNumber;
        bool stop = false;
        string idText;

        if (DebugMenu.DEBUG_LIMITDIALOG)
        {
            for (int i = number; i < 100; i++)
            {

                idText = fullID + "+" + i;
                if (R.get.textManager.GetLine(idText).ID == "MISSING")
                {
                    break;
                }
                else
                {
                    #region Token
                    if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
                    {
                        UnlockToken(R.get.textManager.GetLine(idText).token, idText);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
                    {
                        UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
                    {
                        UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
                    {
                        LockToken(R.get.textManager.GetLine(idText).token);
                    }
                    #endregion
                }
            }
            stop = true;
        }

        idText = fullID + "+" + number;
        if (R.get.textManager.GetLine(idText).ID == "MISSING")
        {
            stop = true;
        }



        do
        {
            ShowDialogForceID(fullID, number);

            yield return WaitForStep();
            number++;

            if (DebugMenu.DEBUG_LIMITDIALOG)
            {
                number = 100;
            }

            idText = fullID + "+" + number;
            if (R.get.textManager.GetLine(idText).ID == "MISSING")
            {
                stop = true;
            }

        } while (!stop);

        okNextStep = true;
    }

    /// <summary>
    /// Range version of the ForceID sequence; to is included.
    /// </summary>
    IEnumerator AnimShowDialogForceIDFromTo(string fullID, int baseNumber, int to)
    {
        int number = baseNumber;
        bool stop = false;
        string idText;

        if (DebugMenu.DEBUG_LIMITDIALOG)
        {
            for (int i = number; i < to + 1; i++)
            {
                idText = fullID + "+" + i;
                if (R.get.textManager.GetLine(idText).ID == "MISSING")
                {
                    break;
                }
                else
                {
                    #region Token
                    if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Add)
                    {
                        UnlockToken(R.get.textManager.GetLine(idText).token, idText);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddCross)
                    {
                        UnlockTokenCross(R.get.textManager.GetLine(idText).token, idText, R.get.level.currentScene.name);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.AddShard)
                    {
                        UnlockTokenShard(R.get.textManager.GetLine(idText).token, idText, R.get.textManager.GetLine(idText).tokenShardID, R.get.textManager.GetLine(idText).tokenShardTotal);
                    }
                    else if (R.get.textManager.GetLine(idText).tokenAction == TokenActionType.Remove)
                    {
                        LockToken(R.get.textManager.GetLine(idText).token);
                    }
                    #endregion
                }
            }
            stop = true;
        }

        idText = fullID + "+" + number;
        if (R.get.textManager.GetLine(idText).ID == "MISSING")
        {
            stop = true;
        }


        do
        {
            ShowDialogForceID(fullID, number);

            yield return WaitForStep();
            number++;

            if (DebugMenu.DEBUG_LIMITDIALOG)
            {
                number = 100;
            }

            idText = fullID + "+" + number;
            if (R.get.textManager.GetLine(idText).ID == "MISSING")
            {
                stop = true;
            }

        } while (!stop && number <= to);

        okNextStep = true;
    }

    public void HideDialog()
    {
        R.get.ui.HideDialog();
    }

    public void LockToken(string tokenName)
    {
        R.get.tokenManager.LockToken(tokenName);
    }

    public void UnlockToken(string tokenName, string idText = "")
    {
        R.get.tokenManager.UnlockToken(tokenName, idText);
    }

    /// <summary>
    /// Unlocks the token and waits 1.1 seconds only when it is not yet unlocked; an already
    /// unlocked token finishes immediately. baseObject is passed on to the token manager.
    /// </summary>
    public IEnumerator UnlockTokenFromScene(string tokenName, string idText, Transform baseObject)
    {
        if(!R.get.tokenManager.IsTokenUnlocked(tokenName))
        {
            R.get.tokenManager.UnlockToken(tokenName, idText, baseObject);
            yield return new WaitForSeconds(1.1f);
        }
    }

    /// <summary>
    /// Walks every scene index: the current scene gets the direct cross unlock and every other
    /// index gets the per-scene call. With three scenes and current index 1, indices 0 and 2 take
    /// the OnScene path.
    /// </summary>
    public void UnlockTokenCross(string tokenName, string idText, string baseScene)
    {
        if (DebugMenu.DEBUG_LOG)
        {
            Debug.Log("UNLOCK TOKEN CROSS = " + tokenName);
        }
        for (int i = 0; i < R.get.level.listScenes.Count; i++)
        {
            if (i == R.get.level.currentSceneID)
            {
                R.get.tokenManager.UnlockTokenCross(tokenName, idText, baseScene);
            }
            else
            {
                R.get.tokenManager.UnlockTokenCrossOnScene(tokenName, idText, i, baseScene);
            }
        }
    }

    /// <summary>
    /// Same per-scene split as UnlockTokenCross, using the special unlock calls.
    /// </summary>
    public void UnlockTokenSpecial(string tokenName, string idText, string baseScene)
    {
        if (DebugMenu.DEBUG_LOG)
        {
            Debug.Log("UNLOCK TOKEN SPECIAL = " + tokenName);
        }
        for (int i = 0; i < R.get.level.listScenes.Count; i++)
        {
            if (i == R.get.level.currentSceneID)
            {
                R.get.tokenManager.UnlockTokenSpecial(tokenName, idText, baseScene);
            }
            else
            {
                R.get.tokenManager.UnlockTokenSpecialOnScene(tokenName, idText, i, baseScene);
            }
        }
    }

    /// <summary>
    /// Passes a fixed position, unlike the FromScene and FromFocus variants, whose callers supply
    /// one.
    /// </summary>
    public void UnlockTokenShard(string tokenName, string idText, int shardID, int shardTotal)
    { 
        Vector3 pos = new Vector3(99, 99, 99);
       

        R.get.tokenManager.UnlockTokenShard(tokenName, idText, shardID,shardTotal, pos);
    }

    /// <summary>
    /// Converts the world position to a screen point with the main camera before unlocking, then
    /// waits 1.1 seconds.
    /// </summary>
    public IEnumerator UnlockTokenShardFromScene(string tokenName, string idText, int shardID, int shardTotal, Vector3 pos)
    {
        Vector3 screenPos = R.get.cameraManager.cameraMain.WorldToScreenPoint(pos);
        R.get.tokenManager.UnlockTokenShard(tokenName, idText, shardID, shardTotal, screenPos);
        yield return new WaitForSeconds(1.1f);
    }

    /// <summary>
    /// Uses pos as given, with no camera conversion, and waits 1.15 seconds.
    /// </summary>
    public IEnumerator UnlockTokenShardFromFocus(string tokenName, string idText, int shardID, int shardTotal, Vector3 pos)
    {
        R.get.tokenManager.UnlockTokenShard(tokenName, idText, shardID, shardTotal, pos);
        yield return new WaitForSeconds(1.15f);
    }
    #endregion

    #region Mindmode
    public void HideMindMode()
    {
        R.get.ui.mindMode.Hide();
    }
    #endregion

    #region Focus
    /// <summary>
    /// Looks up the focus by name in the parent scene and hands this object to the UI along with
    /// it.
    /// </summary>
    public void ShowFocus(string focusName)
    {
        R.get.ui.ShowFocus(parentScene.dicoFocus[focusName], this);
    }

    /// <summary>
    /// Same lookup, with the extra true flag passed to the UI.
    /// </summary>
    public void ShowFocusAllowQuit(string focusName)
    {
        R.get.ui.ShowFocus(parentScene.dicoFocus[focusName], this, true);
    }

    /// <summary>
    /// Does nothing when no focus is open.
    /// </summary>
    public void DeactivateActionFocus(string actionName)
    {
        if(R.get.ui.currentFocus != null)
        {
            R.get.ui.currentFocus.DeactivateAction(actionName);
        }
    }


    public void ActivateActionFocus(string actionName)
    {
        if (R.get.ui.currentFocus != null)
        {
            R.get.ui.currentFocus.ActivateAction(actionName);
        }
    }

    public void HideFocus()
    {
        R.get.ui.HideFocus();
    }

    public void QuitFocus()
    {
        R.get.ui.ButtonCloseFocus();
    }

    public void AllowQuitFocus()
    {
        R.get.ui.AllowQuitFocus();
    }
    #endregion

    #region Objectives
    public void CompleteObjective(string obj)
    {
        R.get.level.objs.CompleteObjective(obj);
    }

    public void ResetObjective(string obj)
    {
        R.get.level.objs.ResetObjective(obj);
    }
    #endregion

    #region Choice
    /// <summary>
    /// Returns the choice last recorded by the interaction manager.
    /// </summary>
    public int GetChoice()
    {
        return R.get.interactionManager.lastChoiceID;
    }
    public string GetChoiceToken()
    {
        return R.get.interactionManager.lastTokenChoiceID;
    }
    #endregion

    #region SpecialFocusInteraction
    /// <summary>
    /// Hides the quit-focus button, then runs the focus coroutine; the base ResolveFocusCoroutine
    /// only waits 0.01 seconds.
    /// </summary>
    public virtual void ActionFromFocus(string idActionFocus)
    {
        R.get.ui.HideQuitFocus();
        StartCoroutine(ResolveFocusCoroutine(idActionFocus));
    }

    public virtual IEnumerator ResolveFocusCoroutine(string idActionFocus)
    {
        yield return new WaitForSeconds(.01f);
    }

    /// <summary>
    /// Needs an open focus, since currentFocus is used here without a null check; the focus's
    /// action colliders are re-enabled after the dialog is hidden.
    /// </summary>
    public void EndActionFocus()
    {
        HideDialog();
        R.get.ui.currentFocus.ActivateAllActionColliders();
    }
    #endregion

    #region Sound
    public void PlaySound(string id)
    {
        R.get.audio.Play(id);
    }
    #endregion

    #region Fog
    public void SetForcedInvisible(bool forced)
    {
        forcedInvisible = forced;
    }

    /// <summary>
    /// Sets forcedInvisible first, so the mouse handlers and CheckShowNotif treat the object as
    /// hidden, then deactivates the GameObject.
    /// </summary>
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

    /// <summary>
    /// hasNotif becomes true only when a collider exists and is enabled, the object is not forced
    /// invisible and it is active in the hierarchy; if any of these fails, it is cleared.
    /// </summary>
    public virtual void CheckShowNotif()
    {
        if(col != null && col.enabled && !forcedInvisible && gameObject.activeInHierarchy)
        {
            hasNotif = true;
        }
        else
        {
            hasNotif = false;
        }
    }

    #endregion
}
