/*
 * Saves a PNG screenshot each time the space key is pressed.
 */
using System;
using UnityEngine;

public class ScreenShotter : MonoBehaviour
{
    private void TakeScreenshot()
    {
        // A timestamp down to ten-thousandths of a second keeps file names distinct; the folder
        // path is relative.
        ScreenCapture.CaptureScreenshot(string.Format("Screenshots/Screenshot{0}.png", DateTime.Now.ToString("yyyyMMddHHmmssffff")));
    }

    private void Update()
    {
        if (Input.GetKeyDown("space"))
        {
            TakeScreenshot();
        }
    }
}
