/*
 * Shows the prop reward of a sign-in day, using a SignItem that must be set before Start;
 * UISigninPanel.TapHandler does this right after Instantiate. When destroyed, the box grants the
 * prop and tells the parent UISigninPanel to sign in the recorded day.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class UIGetItemPopupBox : MonoBehaviour
{
    public SignItem SignItem;
    [HideInInspector]
    public int SigninDay;

    private Image itemImage;
    // Use this for initialization
    void Start()
    {
        itemImage = transform.Find("BackBox/ItemImage").GetComponent<Image>();
        // Captured before SignIn increments SignDays, so this equals the index of the status that
        // was tapped.
        SigninDay = DataManager.Instance.DataUser.SignDays;
        DisplayImage();
    }

    private void DisplayImage()
    {
        var resPath = (from l in DataManager.Instance.jsonPropData.PropDataList
                       where l.Id==SignItem.Id
                       select l).Single().ResPath;
        Sprite sprite = Resources.Load<Sprite>(resPath);
        itemImage.GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        itemImage.sprite = sprite;
        
        AudioManager.Instance.PlayAudioEffect("again");
    }

    private void OnDestroy()
    {
        // The reward and the sign-in happen only when the box is destroyed. The parent must carry
        // a UISigninPanel.
        var propRec=new PropRecord(SignItem.Id, EUnlockType.Sign);
        DataManager.Instance.AddUserProp(propRec);
        transform.parent.GetComponent<UISigninPanel>().SignIn(SigninDay);
    }
}
