/*
 * Renders a tk2dCamera once into an offscreen texture the size of the screen, encodes it as PNG
 * into persistentDataPath and returns the path. Each call overwrites the same ShareCapture.png.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 截图分享
/// </summary>
public static class CaptureTool
{
    /// <summary>
    /// 截取摄像机画面保存为图片,返回图片路径
    /// </summary>
    public static string ShareTexture(tk2dCamera tkCamera)
    {
        Camera camera = tkCamera.GetComponent<Camera>();
        Rect rect = new Rect(0, 0, Screen.width, Screen.height);

        //摄像机渲染到RenderTexture再读取
        RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
        camera.targetTexture = rt;
        // Render draws into rt at once, and ReadPixels copies from RenderTexture.active, so active
        // must be set before reading.
        camera.Render();
        RenderTexture.active = rt;
        Texture2D texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        texture.ReadPixels(rect, 0, 0);
        texture.Apply();
        // Both are reset so the camera draws to the screen again.
        camera.targetTexture = null;
        RenderTexture.active = null;
        Object.Destroy(rt);

        byte[] bytes = texture.EncodeToPNG();
        Object.Destroy(texture);
        string path = string.Format(@"{0}/ShareCapture.png", Application.persistentDataPath);
        File.WriteAllBytes(path, bytes);
        return path;
    }
}
