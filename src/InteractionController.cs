/*
 * Handles press, drag and release of a body on screen, with only one object interacting at a time.
 * UIController.InteractorId holds the instance id of the object that pressed first, or 0 when
 * free. A press claims it, a release frees it, and presses and drags from other objects are
 * ignored in between. A press also brings the body to the top of the draw order, makes it
 * BodyController's current body, and shows the delete trigger when more than one body exists.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;

public class InteractionController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public Transform ColorBoxParent;
    public DOTweenAnimation DeleteTriggerAnim;
    public bool Locked;

    private void Start()
    {
        ColorBoxParent = UIController.Instance.ThirContentDup;
        DeleteTriggerAnim = UIController.Instance.DeleteTrigger.GetComponent<DOTweenAnimation>();
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (UIController.Instance.InteractorId == 0)
        {
            UIController.Instance.InteractorId = GetInstanceID();
        }
        else if (UIController.Instance.InteractorId != GetInstanceID())
        {
            return;
        }
        // No interaction is allowed while any color box under ColorBoxParent is active.
        if (AnyColorBoxEnabled())
        {
            return;
        }

        List<Transform> bodyList = UIController.Instance.BodyList;
        DeleteTrigger.Instance.BodyPointerId = eventData.pointerId;
        Locked = true;
        BodyController.Instance.SubscribeFingerEvent();
        transform.Find("SelectedBox").gameObject.SetActive(true);
        // Moves the pressed body to the end of BodyList and the top sorting order. With orders
        // matching list indices, pressing A in [A,B,C] (orders 0,1,2) removes A, lowers B and C to
        // 0 and 1, gives A order 2 and yields [B,C,A].
        int thisBodyIndex = bodyList.IndexOf(transform);
        if (thisBodyIndex != bodyList.Count - 1)
        {
            bodyList.Remove(transform);
            for (int i = thisBodyIndex; i < bodyList.Count; i++)
            {
                bodyList[i].GetComponent<SortingGroup>().sortingOrder--;
            }

            transform.GetComponent<SortingGroup>().sortingOrder = bodyList.Count;
            bodyList.Add(transform);
        }
        BodyController.Instance.Body = transform;
        // With a single body the delete trigger is not shown, so the last body cannot be dragged
        // to the trash.
        if (UIController.Instance.BodyList.Count <= 1)
        {
            return;
        }
        DeleteTrigger.Instance.TargetObject = gameObject;
        DeleteTriggerAnim.DOPlayForward();
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        // A pointer up from another object than the one held is ignored, as its press was.
        if (UIController.Instance.InteractorId == GetInstanceID())
        {
            UIController.Instance.InteractorId = 0;
        }
        else
        {
            return;
        }
        Locked = false;
        BodyController.Instance.UnsubscribeFingerEvent();
        transform.Find("SelectedBox").gameObject.SetActive(false);
        DeleteTriggerAnim.DOPlayBackwards();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(UIController.Instance.InteractorId != GetInstanceID())
        {
                return;
        }

        Vector3 currentMousePos = Camera.main.ScreenToWorldPoint(eventData.position);
        Vector3 previousMousePos = Camera.main.ScreenToWorldPoint(eventData.position - eventData.delta);
        // Current and previous screen positions are converted to world space, so the object moves
        // by the pointer's world delta and keeps its grab offset.
        Vector3 offset = currentMousePos - previousMousePos;
        transform.position += offset;
    }

    public bool AnyColorBoxEnabled()
    {
        for (int i = 0; i < ColorBoxParent.childCount; i++)
        {
            if (ColorBoxParent.GetChild(i).gameObject.activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    private IEnumerator FollowFinger(Vector3 target)
    {
        // Only the horizontal distance ends the loop; the position then snaps to target.
        while (Mathf.Abs(transform.position.x - target.x) > 0.2f)
        {
            transform.position = Vector3.Lerp(transform.position, target, 3.0f * Time.deltaTime);
            print("following");
            yield return null;
        }
        transform.position = target;
    }
}
