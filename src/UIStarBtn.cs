using UnityEngine;
using UnityEngine.UI;

public class UIStarBtn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnStarBtnClick);
    }

    public void OnStarBtnClick()
    {
        // The sibling index is the star index, so star buttons must be the first siblings in
        // left-to-right order, with a UIStarBox on this object or an ancestor.
        SendMessageUpwards("DisplayStar", transform.GetSiblingIndex());
    }
}
