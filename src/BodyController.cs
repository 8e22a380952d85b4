/*
 * Manage various actions of the body(contain clothings).
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Controller for the currently selected body. It finds that body's clothing and face slots,
/// applies sprites and colours to them, handles pinch and twist gestures, and removes or shifts
/// bodies in the UI body list.
/// </summary>
public class BodyController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other classes reach the controller through this.
    /// </summary>
    public static BodyController Instance;

    public Transform BackgroundTran;
    public Template InitialTemplate;
    public BackgroundModel CurrentBackground;
    public Transform Body;
    public Sprite InitalLower;
    public Sprite InitalUpper;

    public Transform UpperTran
    {
        get
        {
            return Body.Find("Clothes/Upper");
        }
    }

    public Transform LowerTran
    {
        get
        {
            return Body.Find("Clothes/Lower");
        }
    }

    public Transform PantsTran
    {
        get
        {
            return Body.Find("Clothes/Pants");
        }
    }

    public Transform DressTran
    {
        get
        {
            return Body.Find("Clothes/Dress");
        }
    }

    /// <summary>
    /// Fills the same four-element array on every get, in the order Dress, Upper, Lower, Pants, so
    /// all callers share one array instance.
    /// </summary>
    public Transform[] Garment
    {
        get
        {
            garment[0] = Body.Find("Clothes/Dress");
            garment[1] = Body.Find("Clothes/Upper");
            garment[2] = Body.Find("Clothes/Lower");
            garment[3] = Body.Find("Clothes/Pants");

            return garment;
        }
    }

    public Transform OuterTran
    {
        get
        {
            return Body.Find("Clothes/Outer");
        }
    }

    public Transform EyeTran
    {
        get
        {
            return Body.Find("Faces/Eye");
        }
    }
    /// <summary>
    /// Reads the colour lump that Dye stored on the body's Recorder when a Skin slot was dyed.
    /// </summary>
    public ColorLump CurrentLump
    {
        get
        {
            return Body.GetComponent<Recorder>().CurrentLump;
        }
    }

    private Transform[] garment = new Transform[4];

    /// <summary>
    /// DataManager.Instance must already be set, since both templates are read from it here.
    /// DontDestroyOnLoad keeps this controller across scene loads.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

        InitialTemplate = DataManager.Instance.InitialTemplate;
        CurrentBackground = DataManager.Instance.LateTemplate.Background;
    }

    /// <summary>
    /// Losing focus saves the current body's template as the late template, which BodyDecorator
    /// reloads for an initial body.
    /// </summary>
    private void OnApplicationFocus(bool focus)
    {
        if (focus == false)
        {
            Template template = Body.GetComponent<BodyDecorator>().BodyTemplate;
            DataManager.Instance.SaveLateTemplate(template);
        }
    }

    /// <summary>
    /// Handlers are added on each call, so each Subscribe needs a matching Unsubscribe to avoid
    /// doubled handlers.
    /// </summary>
    public void SubscribeFingerEvent()
    {
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_Twist += On_Twist;
    }

    public void UnsubscribeFingerEvent()
    {
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_Twist -= On_Twist;
    }

    private void On_PinchIn(Gesture gesture)
    {
        // The rate scales with frame time and pinch delta; e.g. deltaTime 0.02 and deltaPinch 50
        // give 0.04.
        var rate = Time.deltaTime * gesture.deltaPinch / 25;
        // Shrinking is skipped, not clamped, when it would take the x scale to 0.3 or below; x and
        // y change by the same amount and z stays 1.
        if (Body.localScale.x - rate > 0.3f)
        {
            Body.localScale = new Vector3(Body.localScale.x - rate, Body.localScale.y - rate, 1);
        }
    }

    private void On_PinchOut(Gesture gesture)
    {
        var rate = Time.deltaTime * gesture.deltaPinch / 25;
        // Growth likewise only happens while the result stays below 1, so a scale that starts
        // between 0.3 and 1 stays in that range.
        if ((Body.localScale.x + rate) < 1f)
        {
            Body.localScale = new Vector3(Body.localScale.x + rate, Body.localScale.y + rate, 1);
        }
    }

    private void On_Twist(Gesture gesture)
    {
        // Rotates about z by half the twist angle.
        Body.Rotate(new Vector3(0, 0, gesture.twistAngle * 0.5f));
    }

    public void RemoveBody()
    {
        var bodyList = UIController.Instance.BodyList;
        // Index 0 and a body not in the list (-1) both return without change, so the first body is
        // never removed.
        var index = bodyList.IndexOf(Body);         //The body to be removed.
        if (index <= 0)
        {
            return;
        }

        bodyList.Remove(Body);
        // Bodies after the removed one move down one sorting order to close the gap.
        for (int i = index; i < bodyList.Count; i++)
        {
            bodyList[i].GetComponent<SortingGroup>().sortingOrder -= 1;
        }
        Destroy(Body.gameObject);
        // The last body left in the list becomes the current body.
        Body = bodyList[bodyList.Count - 1];
    }

    //Change a PNG component.
    public void ChangeSprite(Sprite spr, Transform slot = null)
    {
        // A null slot means the slot currently picked in the UI, found through FindPropsSlot.
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        slot.GetComponent<SpriteRenderer>().sprite = spr;
    }

    //Change a style.
    public void ChangeComposition(Composition composition, Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        // Children past the composition's sprite count are cleared; e.g. 3 children and 2 sprites
        // leave child 2 with no sprite.
        for (int i = 0; i < slot.childCount; i++)
        {
            if (i < composition.Sprites.Length)
            {
                slot.GetChild(i).GetComponent<SpriteRenderer>().sprite = composition.Sprites[i];
            }
            else
            {
                slot.GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
            }

        }
    }

    //Change eye composition.
    public void ChangeEyeComposition(Composition composition, string dir, Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        var tempSlot = slot.Find(dir);
        // Loops over the children of the dir child, so composition.Sprites needs at least that
        // many entries.
        for (int i = 0; i < tempSlot.childCount; i++)
        {
            tempSlot.GetChild(i).GetComponent<SpriteRenderer>().sprite = composition.Sprites[i];
        }
    }

    public void ClearSlot(Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        slot.GetComponent<SpriteRenderer>().sprite = null;
    }

    //Remove a style.
    public void ResetSlot(Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        // GetComponentsInChildren includes the slot's own renderer as well as its descendants.
        SpriteRenderer[] spriteRenderers = slot.GetComponentsInChildren<SpriteRenderer>();

        if (spriteRenderers != null)
        {
            foreach (var item in spriteRenderers)
            {
                item.sprite = null;
                // The checks run in order: Base and Subline become white, a Line under an Eye
                // parent becomes white, any other Line becomes black, and every other renderer
                // keeps its colour.
                if (item.gameObject.name.Contains("Base") || item.gameObject.name.Contains("Subline"))
                {
                    item.color = new Color32(255, 255, 255, 255); //Reset color to white
                }
                else if (item.gameObject.name.Contains("Line") && item.transform.parent.name.Contains("Eye"))
                {
                    item.color = new Color32(255, 255, 255, 255); //Reset color to normal
                }
                else if (item.gameObject.name.Contains("Line"))
                {
                    item.color = new Color32(0, 0, 0, 255);     //Reset color to black
                }
            }
        }

    }

    public void ResetColor(Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        // Both colours are black with alpha 0, so Base and Subline, where present, are drawn fully
        // transparent.
        ColorLump defaultLump = ScriptableObject.CreateInstance<ColorLump>();     //Default color lump
        defaultLump.Basic = new Color32(0, 0, 0, 0);
        defaultLump.Line = new Color32(0, 0, 0, 0);

        // Each child is looked up first and coloured only if it exists.
        if (slot.Find("Base"))
        {
            slot.Find("Base").GetComponent<SpriteRenderer>().color = defaultLump.Basic;
        }

        if (slot.Find("Subline"))
        {
            slot.Find("Subline").GetComponent<SpriteRenderer>().color = defaultLump.Line;
        }
    }

    public void Dye(ColorLump lump, Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }

        // Only a Skin dye is recorded on the body's Recorder, which CurrentLump reads.
        if (slot.name == "Skin")
        {
            Body.GetComponent<Recorder>().CurrentLump = lump;
        }

        // Base and Subline must exist under the slot, since Find returns null when a child is
        // missing.
        slot.Find("Base").GetComponent<SpriteRenderer>().color = lump.Basic;
        slot.Find("Subline").GetComponent<SpriteRenderer>().color = lump.Line;


        if (slot.name == "Skin")
        {
            // The skin colour is also copied to the Outer pose two levels up, so the pose matches
            // the skin.
            var pose = slot.parent.parent.Find("Clothes/Outer/Pose");
            pose.Find("Base").GetComponent<SpriteRenderer>().color = lump.Basic;
            pose.Find("Subline").GetComponent<SpriteRenderer>().color = lump.Line;
        }
        else if (slot.name == "Bangs" || slot.name == "Other")
        {
            // For Bangs and Other, the slot's own sprite is cleared after its children are dyed.
            slot.GetComponent<SpriteRenderer>().sprite = null;

        }

    }

    public void DyeEye(EyeColorLump lump, string dir, Transform slot = null)
    {
        if (slot == null)
        {
            slot = FindPropsSlot();
        }
        // Each eye side under dir has two base and two subline renderers, each taking its own lump
        // colour.
        slot.Find(dir + "/Base1").GetComponent<SpriteRenderer>().color = lump.Base1;
        slot.Find(dir + "/Base2").GetComponent<SpriteRenderer>().color = lump.Base2;
        slot.Find(dir + "/Subline1").GetComponent<SpriteRenderer>().color = lump.Subline1;
        slot.Find(dir + "/Subline2").GetComponent<SpriteRenderer>().color = lump.Subline2;
    }

    //Return current slot.
    private Transform FindPropsSlot()
    {
        var index = UIController.Instance.FirIndex;
        // FirIndex picks the body's top-level child and SecIndex picks a child of that; e.g. 1 and
        // 2 give Body.GetChild(1).GetChild(2).
        var slot = Body.GetChild(index).GetChild(UIController.Instance.SecIndex);
        return slot;
    }

    //The global body move (multiple).
    public void MoveBody(int dir)
    {
        // Moves every body in the list by 1.3 local units in y per call: dir 1 moves up, -1 moves
        // down.
        var bodyList = UIController.Instance.BodyList;

        foreach (var item in bodyList)
        {
            item.localPosition += dir * Vector3.up * 1.3f;
        }
    }

    //The single body move.
    private IEnumerator BodyMoveCoroutine(Transform body, int dir)
    {
        // Eases toward a 1.3-unit offset using a lerp factor of 7.5 times frame time each frame,
        // then snaps to the target once within 0.4 units.
        var targetPos = body.localPosition + dir * Vector3.up * 1.3f;
        while (Mathf.Abs(targetPos.y - body.localPosition.y) > 0.4f)
        {
            body.localPosition = Vector3.Lerp(body.localPosition, targetPos, Time.deltaTime * 7.5f);
            yield return null;
        }
        body.localPosition = targetPos;
    }
}
