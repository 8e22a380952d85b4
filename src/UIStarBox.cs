/*
 * Star-rating panel. Each UIStarBtn sends its sibling index to DisplayStar, which highlights stars
 * up to that one and enables OK. OK opens Google Play through JcManager only for four or five
 * stars, while the leave-comment button always opens it. Both buttons hide CommentPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStarBox : MonoBehaviour
{
    public Button[] StarBtns;
    public Sprite NormalSprite;
    public Sprite HighlightSprite;
    public Button OKCommentBtn;
    public GameObject CommentPanel;
    public int highlightedStar;
    private void OnEnable()
    {
        // OK stays disabled after each enable until a star is chosen.
        OKCommentBtn.interactable = false;
    }

    private void OnDisable()
    {
        for (int i = 0; i < StarBtns.Length; i++)
        {
            StarBtns[i].GetComponent<Image>().sprite = NormalSprite;
        }
    }

    public void DisplayStar(int index)
    {
        if (!OKCommentBtn.interactable)
        {
            OKCommentBtn.interactable = true;
        }
        // The index is zero-based, e.g. index 2 gives highlightedStar 3 and highlights buttons 0
        // to 2.
        highlightedStar = index + 1;
        for (int i = 0; i < StarBtns.Length; i++)
        {
            if (i <= index)
            {
                StarBtns[i].GetComponent<Image>().sprite = HighlightSprite;
            }
            else
            {
                StarBtns[i].GetComponent<Image>().sprite = NormalSprite;
            }
        }
    }

    public void OnOKCommentBtnClick()
    {
        if (highlightedStar > 3)
        {
            OpenMarket();
        }
        if (CommentPanel != null)
        {
            CommentPanel.SetActive(false);
        }
    }

    public void OnLeaveCommentBtnClick()
    {
        OpenMarket();
        if (CommentPanel != null)
        {
            CommentPanel.SetActive(false);
        }
    }

    private void OpenMarket()
    {
        // Calls the static method "openGooglePlay" on JcUtils, passing U3dActivity.
        JcManager.Instance.JcUtils.CallStatic("openGooglePlay", JcManager.Instance.U3dActivity);
    }
}
