/*
 * Share panel for the screenshot that UIGame saved. Share sends the file path to an Android Java
 * helper, or the encoded image to the iOS share sheet. Cancel hides the panel and sometimes opens
 * the comment panel, driven by a counter kept in PlayerPrefs.
 */
using UnityEngine;
using System.IO;

public class UIShare : MonoBehaviour
{
    public GameObject CommentPanel;

    public UIGame uiGame;
    private int commentPanelCounter;
    private string imageFileName;

    void Start()
    {
        if (PlayerPrefs.HasKey("CommentPanelCounter"))
        {
            commentPanelCounter = PlayerPrefs.GetInt("CommentPanelCounter");
        }
    }


    public void OnShareBtnClick()
    {
        imageFileName = uiGame.SharedImagFileName;
        ShareScreenshot();
        Umeng.Analytics.Event("ShareTime");
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }

    public void OnCancelBtnClick()
    {
        gameObject.SetActive(false);

        // On the first screenshot, the comment panel opens and "NextScreenshot" is set to 1.
        if (Singleton<GameManager>.Instance.IsFirstScreenshot)
        {
            CommentPanel.SetActive(true);
            PlayerPrefs.SetInt("NextScreenshot", 1);
        }

        // The counter cycles 1 to 5, then 0, and 0 opens the panel. For example, a stored 5
        // becomes 6, resets to 0 and shows the panel, so this happens every sixth cancel.
        commentPanelCounter++;
        if (commentPanelCounter > 5)
        {
            commentPanelCounter = 0;
        }

        PlayerPrefs.SetInt("CommentPanelCounter", commentPanelCounter);
        if (commentPanelCounter == 0)
        {
            CommentPanel.SetActive(true);
        }
        AudioManager.Instance.PlayAudioEffect("effect_button");
    }

    private void ShareScreenshot()
    {
        // The file name is resolved under persistentDataPath.
        string filePath = Path.Combine(Application.persistentDataPath, imageFileName);
        if (Application.platform == RuntimePlatform.Android)
        {
            JcManager.Instance.JcUtils.CallStatic("shareImage",
                new object[] { JcManager.Instance.U3dActivity, filePath });
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer && uiGame.EncodedImg != null)
        {
            Singleton<OcManager>.Instance.ShareAction("Share", uiGame.EncodedImg);
        }
    }
}
