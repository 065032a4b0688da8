// Stand-in for Unity's ScreenCapture (as the scripts call it, with a capture-by-rect helper): nothing is drawn, so a capture is a blank 1x1 PNG.
using System;
using System.Collections;
using System.IO;

namespace UnityEngine
{
    public static class ScreenCapture
    {
        static readonly byte[] s_blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        // Folder (with trailing slash) that captures are saved into.
        public static string GetScreenCaptureSavePath()
        {
            string dir = Application.persistentDataPath + "/ScreenCapture/";
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Waits for the end of the frame, saves the capture of rect to savePath and hands its PNG bytes to callback.
        public static IEnumerator CaptureByRect(Object target, Rect rect, Action<byte[]> callback, int type, string savePath)
        {
            yield return new WaitForEndOfFrame();
            byte[] png = (byte[])s_blankPng.Clone();
            if (!string.IsNullOrEmpty(savePath))
            {
                try
                {
                    string dir = Path.GetDirectoryName(savePath);
                    if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                    File.WriteAllBytes(savePath, png);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("ScreenCapture: cannot save " + savePath + ": " + e.Message);
                }
            }
            if (callback != null) callback(png);
        }

        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, (byte[])s_blankPng.Clone());
        }
    }
}
