/*
 * Singleton that snapshots its child "Camera" into a CollectionMenu entry. ShowTemplate waits one
 * frame, then TemplateCamera captures and saves the image. The texture becomes the sprite of the
 * Content Image at "TemplateMask{index}/TemplateBody", e.g. index 2 gives
 * "TemplateMask2/TemplateBody".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TemplateController : MonoBehaviour
{
    public static TemplateController Instance;
    public CollectionMenu CollectionMenu;
    public Transform BackgroundTran;
    private Camera templateCamera;
    private TemplateCamera templateCameraController;
    /// <summary>
    /// Looks up the child on every access, returning null if no child is named "TemplateBody".
    /// </summary>
    public Transform Body
    {
        get
        {
            return transform.Find("TemplateBody");
        }
    }
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        templateCamera = transform.Find("Camera").GetComponent<Camera>();
        templateCameraController = templateCamera.GetComponent<TemplateCamera>();
    }

    public void ShowTemplate(int index)
    {
        StartCoroutine(DelayOneFrame(index));
    }

    private IEnumerator DelayOneFrame(int index)
    {
        // Yielding null resumes on the next frame, so the capture happens after the calling
        // frame's updates.
        yield return null;
        Texture2D texture = templateCameraController.CaptureCamera(this.templateCamera, this.templateCamera.pixelRect, index);
        string templatePath = $"TemplateMask{index}/TemplateBody";
        CollectionMenu.Content.Find(templatePath).GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
    }
}
