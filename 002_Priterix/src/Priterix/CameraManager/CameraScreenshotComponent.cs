/*
 * On F12, saves a PNG screenshot under persistentDataPath/Screenshots in a folder named after the
 * current date, creating the folder if needed.
 */
using System;
using System.IO;
using UnityEngine;

namespace Priterix.CameraManager
{
    public class CameraScreenshotComponent : MonoBehaviour
    {
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.F12))
            {
                string path = "Screenshots";
                // The format puts spaces around each dash in the folder name.
                string date_folder = DateTime.Now.ToString("yyyy - MM - dd");

                string screenshot_directory = Application.persistentDataPath + "/" + path + "/" + date_folder;

                if (!Directory.Exists(screenshot_directory))
                {
                    Directory.CreateDirectory(screenshot_directory);
                }

                // The random name's extension is dropped and .png is added.
                Application.CaptureScreenshot(screenshot_directory + "/" + Path.GetFileNameWithoutExtension(Path.GetRandomFileName()) + ".png");
            }
        }
    }
}
