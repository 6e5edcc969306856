/*
 * Every token plays that token's dialog, unless CheckPath returns true, in which case the
 * coroutine stops before EndActionToken.
 */
using System.Collections;

public class Suluk_4 : InteractiveCharacter
{

    public override void Init(Scene _currentScene)
    {
        base.Init(_currentScene);
    }

    public override IEnumerator ResolveTokenCoroutine(string token)
    {
        yield return new UnityEngine.WaitForSeconds(0.01f);

        if (CheckPath(token)) yield break;
        ShowDialogFrom(token);
        yield return WaitForStep();

        EndActionToken();
    }
}
