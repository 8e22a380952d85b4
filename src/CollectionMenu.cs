/*
 * Fills the collection scroll view with PNG snapshots saved under persistent data. It then lets
 * the player pick a slot and either save the current body's template into it or load that slot's
 * template onto the body. OnTemplateBtnClick must run first: it records the chosen slot's sibling
 * index. Both save and load use that index into the template library, first growing the list with
 * copies of the initial template when the slot lies past its end.
 */
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Display the collected template images.
/// </summary>
public class CollectionMenu : MonoBehaviour
{
    public Image[] TemplateImag;
    public GameObject TemplatePanel;
    [HideInInspector]
    public Transform Content;

    string picDir;
    int index;

    void Start()
    {
        Content = transform.Find("Scroll View/Viewport/Content");
        picDir = Application.persistentDataPath + "/TemplatePics";
        DirectoryInfo root = new DirectoryInfo(picDir);
        // Sorted by name, since GetFiles order is the file system's: TemplatePic{i} goes to TemplateMask{i}.
        FileInfo[] fileInfo = root.GetFiles("*.png");
        System.Array.Sort(fileInfo, (a, b) => string.CompareOrdinal(a.Name, b.Name));

        // The i-th file after sorting goes to slot TemplateMask{i}; with three PNGs, slots 0 to 2
        // get images and the later slots are not touched.
        for (int i = 0; i < fileInfo.Length; i++)
        {
            using (var fileStream = new FileStream(picDir + "/" + fileInfo[i].Name, FileMode.Open))
            {
                byte[] bytes = new byte[fileStream.Length];
                fileStream.Read(bytes, 0, bytes.Length);
                // LoadImage replaces this placeholder size with the PNG's own dimensions, so the
                // sprite rect below uses the image's real width and height.
                Texture2D texture = new Texture2D(156, 297);
                string path = string.Format("TemplateMask{0}/TemplateBody", i);
                texture.LoadImage(bytes);
                texture.Apply();
                Content.Find(path).GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            }
        }
    }

    public void OnTemplateBtnClick(Transform tran)
    {
        index = tran.GetSiblingIndex();
        TemplatePanel.SetActive(true);
    }

    public void OnSaveTemplateBtnClick()
    {

		List<Template> templateList = DataManager.Instance.DataTemplateLibrary.TemplateList;
		
		Template bodyTemplate = BodyController.Instance.Body.GetComponent<BodyDecorator>().BodyTemplate;

        // Pads the list so index is valid: with 2 templates and index 4, delta is 3, and three
        // copies of the initial template are appended, giving 5 entries.
        int delta = index + 1 - templateList.Count;
        if (delta > 0)
        {
            for (int i = 0; i < delta; i++)
            {
                templateList.Add(DataManager.Instance.InitialTemplate.Clone());
            }
        }
        templateList[index] = bodyTemplate.Clone();
        // After the clone is stored, the body template is also shown on TemplateController's body
        // and background, the slot display is refreshed, and the library is written out.
        bodyTemplate.Load(TemplateController.Instance.Body, TemplateController.Instance.BackgroundTran);
        TemplateController.Instance.ShowTemplate(index);
        DataManager.Instance.SaveTemplateLibrary();
        TemplatePanel.SetActive(false);

    }

    public void OnLoadTemplateBtnClick()
    {
        List<Template> templateList=DataManager.Instance.DataTemplateLibrary.TemplateList;

        int delta = index + 1 - templateList.Count;
        if (delta > 0)
        {
            for (int i = 0; i < delta; i++)
            {
                templateList.Add(DataManager.Instance.InitialTemplate.Clone());
            }
        }
        BodyController.Instance.Body.GetComponent<BodyDecorator>().LoadTemplate(templateList[index]);
        // Selections recorded against the previous outfit are dropped once the slot's template
        // replaces it.
        BodyController.Instance.Body.GetComponent<Recorder>().SelectedProps.Clear();
        BodyController.Instance.CurrentBackground = templateList[index].Background;
        SetBackground(templateList[index].Background);
        TemplatePanel.SetActive(false);

    }

    /// <summary>
    /// Writes the background into the template of every child body under BodyController, not just
    /// the current body.
    /// </summary>
    private void SetBackground(BackgroundModel background)
    {
        Transform bodies = BodyController.Instance.transform;
        for (int i = 0; i < bodies.childCount; i++)
        {
            bodies.GetChild(i).GetComponent<BodyDecorator>().BodyTemplate.Background = background;
        }
    }
}
