/*
 * Lets a decoration be held and dragged to the delete trigger, using the base class's claim on
 * UIController.InteractorId and its drag handling. Unlike a body, it does not change sorting
 * order, show a selection box or subscribe finger events, and it shows the delete trigger whatever
 * the body count.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DecorationInteractionController : InteractionController
{
        private void Start()
        {
                ColorBoxParent = UIController.Instance.ThirContentDup;
                DeleteTriggerAnim = UIController.Instance.DeleteTrigger.GetComponent<DG.Tweening.DOTweenAnimation>();
                // Adds a 2D collider at runtime so that physics-based pointer raycasts can hit
                // this object.
                gameObject.AddComponent<BoxCollider2D>();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
                if (UIController.Instance.InteractorId == 0)
                {
                        UIController.Instance.InteractorId = GetInstanceID();
                }
                else if (UIController.Instance.InteractorId != GetInstanceID())
                {
                        return;
                }
                // The claim is taken before this check, so the matching pointer up still releases
                // it.
                if (AnyColorBoxEnabled())
                {
                        return;
                }

                Locked = true;
                DeleteTrigger.Instance.BodyPointerId = eventData.pointerId;
                DeleteTrigger.Instance.TargetObject = gameObject;
                DeleteTriggerAnim.DOPlayForward();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
                // Only the owner releases the claim; a stray pointer up from another object is
                // ignored, as its press was.
                if (UIController.Instance.InteractorId == GetInstanceID())
                {
                        UIController.Instance.InteractorId = 0;
                }
                else
                {
                        return;
                }
                Locked = false;
                DeleteTriggerAnim.DOPlayBackwards();
        }
}
