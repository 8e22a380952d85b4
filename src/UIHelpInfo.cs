/*
 * Slides the help pages sideways. Each arrow click shifts the page strip 720 units, with factor
 * counting its position from 0 to 4, and both arrows stay disabled until the slide ends. Closing
 * resets the strip to its Start position. On a first run it also marks the next run and opens the
 * sign-in panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIHelpInfo : MonoBehaviour {
    [SerializeField]
    public GameObject GuidePanel;
    [SerializeField]
    public Button EndGuideBtn, LeftArrowBtn, RightArrowBtn;

    private RectTransform rectTran;
    private Vector3 initialPos;
    private float offset = 720f;
    private float speed = 8f;
    private float accuracy = 3f;
    /// <summary>
    /// factor starts at 4, the right-hand limit, so only leftward moves are possible at first.
    /// </summary>
    private int factor = 4;
    
	// Use this for initialization
	void Start () {
        rectTran = this.transform as RectTransform;
        initialPos = this.transform.position;
        factor = 4;
	}
    public void OnDirArrowBtnClick(int dir)
    {
        if (dir > 0)
        {
            if (factor < 4)
            {
                ++factor;

                RightArrowBtn.interactable = false;
                LeftArrowBtn.interactable = false;
                this.StartCoroutine(this.MoveCoroutine(dir));
            }
        }
        else
        {
            if (factor > 0)
            {
                --factor;

                RightArrowBtn.interactable = false;
                LeftArrowBtn.interactable = false;
                StartCoroutine(this.MoveCoroutine(dir));
            }
        } 
    }

    public IEnumerator MoveCoroutine(int dir)
    {
        // Each frame covers deltaTime×8 of the remaining distance, about 13% at 60 fps, so the
        // first frame of a 720 move travels about 96. Within 3 units the strip snaps to the
        // target.
        Vector2 targetPos = rectTran.anchoredPosition + dir * Vector2.right * offset;
        

        while (Mathf.Abs(targetPos.x - rectTran.anchoredPosition.x) > accuracy)
        {
            rectTran.anchoredPosition = Vector2.Lerp(rectTran.anchoredPosition, targetPos, Time.deltaTime * speed);
            yield return null;
        }
        rectTran.anchoredPosition = targetPos;

        RightArrowBtn.interactable = true;
        LeftArrowBtn.interactable = true;
    }

    public void OnEndGuideBtnClick()
    {

        // This is the world position saved in Start, not anchoredPosition.
        this.transform.position = initialPos;
        factor = 4;
        // A page slide cut off by closing never gets to enable the arrows again.
        RightArrowBtn.interactable = true;
        LeftArrowBtn.interactable = true;

        if (Singleton<GameManager>.Instance.IsFirstRun)
        {
            PlayerPrefs.SetInt("NextRun", 1);
            GuidePanel.SetActive(false);
            this.transform.root.Find("GamePanel/SigninPanel").gameObject.SetActive(true);
            
        }

        AudioManager.Instance.PlayAudioEffect("effect_button");
        GuidePanel.SetActive(false);
    }
}
