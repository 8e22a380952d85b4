using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The arrow that expands and collapses the second and third menus; IsUp means collapsed.
/// </summary>
public class UIArrow : MonoBehaviour
{
    public static UIArrow Instance;

    public bool IsUp = true;
    public Sprite UpSprite;
    public Sprite DownSprite;

    private Image image;

    private void Awake()
    {
        Instance = this;
        image = GetComponent<Image>();
    }

    /// <summary>
    /// dir must be exactly "up" or "down"; any other string does nothing.
    /// </summary>
    public void ChangeSpriteTo(string dir)
    {
        if (dir == "up")
        {
            image.sprite = UpSprite;
        }
        else if (dir == "down")
        {
            image.sprite = DownSprite;
        }
    }
}
