/*
 * Loads a level's tokens and applies unlock and lock requests to them by name. Init builds one
 * list per scene of the level, in the order of the level's scene list, plus a separate Pensees
 * list, and indexes every token by name in dicoTokens. The unlock and lock methods find the token
 * inside one scene's list and set its fields; the current-scene variants also pass it to the UI.
 * GetTokenStates turns the per-scene lists into save records tagged with a scene index, and
 * SetTokenStates writes those records back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Linq;

using Sirenix.OdinInspector;


public class TokenManager : MonoBehaviour
{
    public List<Token> listPensees;
    /// <summary>
    /// The outer index is the sceneID used by every method here and matches the position in the
    /// level's scene list read by Init.
    /// </summary>
    public List<List<Token>> listTokens;
    public List<List<TokenSlot>> listTokenSlots;

    /// <summary>
    /// When two tokens share a name, the one registered last in Init wins, so name-only queries
    /// such as IsTokenUnlocked see that copy.
    /// </summary>
    [HideInInspector] public Dictionary<string, Token> dicoTokens;

    [HideInInspector] public bool onDialogInventory;

    public void Init()
    {
        listPensees = new List<Token>();
        // These are the loaded assets as they are, not copies, and they never enter listTokens.
        // The scene check in every unlock and lock method therefore fails for a Pensees name
        // unless a scene also has a token of that name.
        listPensees.AddRange(Resources.LoadAll<Token>("Tokens/Level" + R.get.level.ID.ToString() + "/Pensees"));

        dicoTokens = new Dictionary<string, Token>();
        foreach (Token t in listPensees)
        {
            dicoTokens[t.name] = t;
        }


        listTokens = new List<List<Token>>();
        for (int i = 0; i < R.get.level.listScenes.Count; ++i)
        {
            listTokens.Add(new List<Token>());
            Token[] tokens = Resources.LoadAll<Token>("Tokens/Level" + R.get.level.ID.ToString() + "/" + R.get.level.listScenes[i].name);
            foreach(Token t in tokens)
            {
                // Working on copies leaves the loaded assets unchanged. Instantiate adds "(Clone)"
                // to the name, which the next line strips so that lookups by the asset name still
                // match.
                Token nt = Instantiate(t);
                nt.name = nt.name.Replace("(Clone)", "").Trim();
                nt.scene = R.get.level.listScenes[i].name;
                listTokens[i].Add(nt);
            }

            foreach (Token t in listTokens[i])
            {
                // A name already present, from Pensees or from an earlier scene, is overwritten
                // here.
                dicoTokens[t.name] = t;
                t.Init(null);
            }
        }
    }

    public void UnlockToken(string tokenName, string tokenLine, Transform baseObject = null)
    {
        // Proceeds only when the name is known, the current scene holds it and that copy is
        // neither unlocked nor completed, so repeating the call does nothing.
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, R.get.level.currentSceneID) && !CheckIfTokenAlreadyUnlocked(tokenName, R.get.level.currentSceneID))
        {
            Token t = GetTokenFromScene(tokenName, R.get.level.currentSceneID);
            t.lineID = tokenLine;
            t.Unlock();

            // Shard tokens and TokenFlame use the shard display. Other tokens use the scene
            // display when a base object is given, and the plain display otherwise.
            if (t.hasShard || tokenName == "TokenFlame")
            {
                R.get.ui.AddNewTokenFromShard(t);
            }
            else
            {
                if (baseObject != null)
                {
                    R.get.ui.AddNewTokenFromScene(t, baseObject);
                }
                else
                {
                    R.get.ui.AddNewToken(t);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same guard as UnlockToken and also sets the cross flag, the base scene and the
    /// scene button notification. Here TokenFlame gets no special display, and there is no
    /// base-object display.
    /// </summary>
    public void UnlockTokenCross(string tokenName, string tokenLine, string baseScene)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, R.get.level.currentSceneID) && !CheckIfTokenAlreadyUnlocked(tokenName, R.get.level.currentSceneID))
        {
            Token t = GetTokenFromScene(tokenName, R.get.level.currentSceneID);
            t.lineID = tokenLine;
            t.cross = true;
            t.baseScene = baseScene;
            t.Unlock();
            R.get.ui.buttonScene.SetNotif(true, true);


            if (t.hasShard)
            {
                R.get.ui.AddNewTokenFromShard(t);
            }
            else
            {
                R.get.ui.AddNewToken(t);
            }
        }
    }

    /// <summary>
    /// Works like UnlockTokenCross without the cross flag, and keeps UnlockToken's TokenFlame case.
    /// </summary>
    public void UnlockTokenSpecial(string tokenName, string tokenLine, string baseScene)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, R.get.level.currentSceneID) && !CheckIfTokenAlreadyUnlocked(tokenName, R.get.level.currentSceneID))
        {
            Token t = GetTokenFromScene(tokenName, R.get.level.currentSceneID);
            t.lineID = tokenLine;
            t.baseScene = baseScene;
            t.Unlock();
            R.get.ui.buttonScene.SetNotif(true, true);

            if (t.hasShard || tokenName == "TokenFlame")
            {
                R.get.ui.AddNewTokenFromShard(t);
            }
            else
            {
                R.get.ui.AddNewToken(t);
            }
        }
    }


    public void UnlockTokenShard(string tokenName, string tokenLine, int shardID, int shardTotal, Vector3 screenPos)
    {
        // There is no already-unlocked check, so each shard of one token can arrive through its
        // own call.
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, R.get.level.currentSceneID))
        {
            Token t = GetTokenFromScene(tokenName, R.get.level.currentSceneID);
            t.lineID = tokenLine;
            t.totalShard = shardTotal;
            t.UnlockShard(shardID);

            // An x of exactly 99 selects the display without a position; any other x passes
            // screenPos to the UI.
            if (screenPos.x != 99)
            {
                R.get.ui.AddNewTokenShardFromScreenPosition(t, shardID, screenPos);
            }
            else
            {
                R.get.ui.AddNewTokenShard(t, shardID);
            }
        }
    }


    /// <summary>
    /// The OnScene variants take any scene index, skip the already-unlocked check and call no UI,
    /// so only the token's fields change.
    /// </summary>
    public void UnlockTokenOnScene(string tokenName, string tokenLine, int sceneID)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, sceneID))
        {
            Token t = GetTokenFromScene(tokenName, sceneID);
            t.lineID = tokenLine;
            t.Unlock();
        }
    }

    public void UnlockTokenCrossOnScene(string tokenName, string tokenLine, int sceneID, string baseScene)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, sceneID))
        {
            Token t = GetTokenFromScene(tokenName, sceneID);
            t.lineID = tokenLine;
            t.cross = true;
            t.baseScene = baseScene;
            t.Unlock();
        }
    }

    public void UnlockTokenSpecialOnScene(string tokenName, string tokenLine, int sceneID, string baseScene)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, sceneID))
        {
            Token t = GetTokenFromScene(tokenName, sceneID);
            t.lineID = tokenLine;
            t.baseScene = baseScene;
            t.Unlock();
        }
    }
    public void LockToken(string tokenName)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, R.get.level.currentSceneID))
        {
            Token t = GetTokenFromScene(tokenName, R.get.level.currentSceneID);
            t.Lock();
        }
    }

    public void LockTokenFromScene(string tokenName, int sceneID)
    {
        if (dicoTokens.ContainsKey(tokenName) && CheckIfSceneHasToken(tokenName, sceneID))
        {
            Token t = GetTokenFromScene(tokenName, sceneID);
            t.Lock();
            
        }
    }

    /// <summary>
    /// Checks unlocked only, so a completed token that is not unlocked does not count.
    /// </summary>
    public bool HasAtLeastOneUnlocked(int sceneID)
    {
        foreach (Token t in listTokens[sceneID])
        {
            if (t.unlocked)
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckIfSceneHasToken(string tokenName, int sceneID)
    {
        foreach(Token t in listTokens[sceneID])
        {
            if(t.name == tokenName)
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckIfTokenAlreadyUnlocked(string tokenName, int sceneID)
    {
        // The first token with the name decides. A name absent from the scene gives false, just as
        // a locked token does.
        foreach (Token t in listTokens[sceneID])
        {
            if (t.name == tokenName)
            {
                if (t.unlocked || t.completed)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns null when nothing matches; the unlock and lock methods call it only after
    /// CheckIfSceneHasToken succeeds.
    /// </summary>
    public Token GetTokenFromScene(string tokenName, int sceneID)
    {
        foreach(Token t in listTokens[sceneID])
        {
            if (t.name == tokenName)
            {
                return t;
            }
        }
        return null;
    }

    public bool IsTokenComplete(string tokenName)
    {
        // Uses the dicoTokens copy. An unknown name gives false, a token without shards counts as
        // complete even when locked, and a shard token defers to IsComplete.
        if(dicoTokens.ContainsKey(tokenName))
        {
            if (dicoTokens[tokenName].hasShard)
            {
                if (dicoTokens[tokenName].IsComplete())
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    public List<Token> GetUnlockedTokenList(int sceneID)
    {
        List<Token> unlockedList = new List<Token>();
        foreach (Token t in listTokens[sceneID])
        {
            if (t.unlocked)
            {
                unlockedList.Add(t);
            }
        }

        return unlockedList;
    }

    /// <summary>
    /// Also reads dicoTokens, so for a name found in several scenes only the last registered copy
    /// counts.
    /// </summary>
    public bool IsTokenUnlocked(string tokenName)
    {
        if (dicoTokens.ContainsKey(tokenName))
        {
            if (dicoTokens[tokenName].unlocked)
            {
                return true;
            }
        }

        return false;
    }

    public List<SaveSystem.TokenState> GetTokenStates()
    {
        List<SaveSystem.TokenState> states = new List<SaveSystem.TokenState>();
        // Records come out scene by scene. sceneID is stamped with the outer index i so that
        // SetTokenStates can find the token again.
        for (int i = 0; i < listTokens.Count; i++)
        {
            for (int j = 0; j < listTokens[i].Count; j++)
            {
                var state = listTokens[i][j].GetTokenState();
                state.sceneID = i;
                states.Add(state);
            }
        }
        return states;
    }

    /// <summary>
    /// Each record's sceneID must index listTokens and its name must exist in that scene, since
    /// GetToken returns null otherwise. Only the six listed fields are written, and no UI is
    /// called.
    /// </summary>
    public void SetTokenStates(List<SaveSystem.TokenState> tokenStates)
    {
        foreach (var state in tokenStates)
        {
            var token = GetToken(state.sceneID, state.name);
            token.unlocked = state.unlocked;
            token.hasBeenUnlocked = state.hasBeenUnlocked;
            token.completed = state.completed;
            token.cross = state.cross;
            token.baseScene = state.baseScene;
            token.hasBeenClicked = state.hasBeenClicked;
        }
    }

    Token GetToken(int sceneID, string name)
    {
        return listTokens[sceneID].FirstOrDefault(t => t.name == name);
    }
}
