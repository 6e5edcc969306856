/*
 * TryShowRateGame logs one message when _DEBUG is true and otherwise does nothing.
 */
using UnityEngine;

public class MobileRateGameManager
{
    public static bool _DEBUG = false;
    public static void TryShowRateGame(MonoBehaviour source = null)
    {
        if (_DEBUG)
            Debug.Log("[mob] MobileRateGameManager.TryShowRateGame");
    }
}
