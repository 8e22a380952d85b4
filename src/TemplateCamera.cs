/*
 * Renders a camera into a temporary RenderTexture and reads the result into a Texture2D. It saves
 * that texture as TemplatePic{index}.png under persistentDataPath/TemplatePics and returns it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class TemplateCamera : MonoBehaviour
{
    private string filePath;

    public Texture2D CaptureCamera(Camera camera, Rect rect, int index)
    {
        RenderTexture currentRT = camera.targetTexture;
        RenderTexture renderTexture = new RenderTexture((int)rect.width, (int)rect.height, 0);
        camera.targetTexture = renderTexture;
        camera.Render();
        // ReadPixels copies from whichever RenderTexture is active, taking the rect area.
        RenderTexture.active = renderTexture;
        Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(rect, 0, 0);
        tex.Apply();
        camera.targetTexture = currentRT;
        RenderTexture.active = null;
        Destroy(renderTexture);

        byte[] picBytes = tex.EncodeToPNG();
        string fileName = $"TemplatePic{index}.png";
        this.SaveTemplatePic(fileName, picBytes);
        return tex;
    }



    public void SaveTemplatePic(string fileName, byte[] picBytes)
    {
        filePath = Application.persistentDataPath + "/TemplatePics/" + fileName;
        // The TemplatePics folder must already exist, or WriteAllBytes throws. A file with the
        // same index is overwritten.
        File.WriteAllBytes(filePath, picBytes);
    }
}
