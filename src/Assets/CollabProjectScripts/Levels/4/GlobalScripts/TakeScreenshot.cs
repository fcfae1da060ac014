/*
 * On F9, counts upward from the last number used in this run until screenshot_N.png does not
 * exist, then saves a capture at 4 times screen resolution. The counter restarts at 0 each run, so
 * files already on disk are skipped rather than overwritten.
 */
using UnityEngine;
using System.IO;

public class TakeScreenshot : MonoBehaviour {

    private int screenshotCount;
    
    void Update () {
        if(Input.GetKeyDown("f9"))
        {
            string screenshotFilename;
            do {
                screenshotCount++;
                screenshotFilename = "screenshot_" + screenshotCount + ".png";
            }
            while (File.Exists(screenshotFilename));

            Application.CaptureScreenshot(screenshotFilename,4);
             }
    }
    
}
