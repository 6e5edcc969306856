using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AndroidAssetManagerUI : MonoBehaviour
{
    public TMP_Text text;
    public Image progressImage;

    private bool _hasStartedGame = false;
    private float _loadingProgress = 0.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Throws if there is no object named "Version" with a TextMeshPro on it.
        GameObject.Find("Version").GetComponent<TextMeshPro>().text = "v" + Application.version;
    }

    // Update is called once per frame
    void Update()
    {
        // The asset bundles ship inside this build, so there is nothing left to load.
        StartGame();
    }

    
    private void StartGame()
    {
        // The guard makes a second call do nothing, so the menu scene is loaded only once.
        if(_hasStartedGame)
            return;
        
        _hasStartedGame = true;

        SceneManager.LoadSceneAsync("MainMenu");
    }
}
