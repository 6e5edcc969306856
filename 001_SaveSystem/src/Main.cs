using UnityEngine;

public class Main : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Echap : Menu
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing in any state other than LEVEL and CUTSCENE.
            if(R.get.state == GameState.LEVEL)
            {
                R.get.ui.ShowEscapeMenu();
            }
            else if(R.get.state == GameState.CUTSCENE)
            {
                R.get.cutscene.Skip();
            }
        }

        // Space : next dialog
        if(Input.GetKeyDown(KeyCode.Space)) 
        {
            if(R.get.state == GameState.LEVEL)
            {
                R.get.ui.dialogBox.OnSpacebarPressed();
            }
        }

        // S : screenshot
        if(Input.GetKeyDown(KeyCode.S)) 
        {
            // The name holds the year and a 24-hour clock, so no two seconds share one. The factor 2
            // doubles the resolution.
            ScreenCapture.CaptureScreenshot("screenshot" + System.DateTime.Now.ToString("dd-MM-yyyy-HH-mm-ss") + ".png", 2);
        }
    }
}
