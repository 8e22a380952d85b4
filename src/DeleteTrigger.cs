/*
 * Acts as a trash area for the object that was pressed last. While the pointer that pressed it
 * hovers here, the trash image grows; when that pointer leaves after the object was released, the
 * object is deleted. The pressed object supplies BodyPointerId and TargetObject on its pointer
 * down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DeleteTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
        public static DeleteTrigger Instance;
        public GameObject TargetObject;
        public UnityEngine.UI.GraphicRaycaster CanvasUI;
        public int BodyPointerId;
        private RectTransform trashImage;

        private void Awake()
        {
                Instance = this;
        }

        void Start()
        {
                trashImage = transform.Find("TrashImage") as RectTransform;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
                // Events from any other pointer, such as a second finger, are ignored.
                if (eventData.pointerId != BodyPointerId)
                {
                        return;
                }
                trashImage.localScale = Vector3.one * 1.2f;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
                if (eventData.pointerId != BodyPointerId)
                {
                        return;
                }
                trashImage.localScale = Vector3.one;

                InteractionController interactionController = TargetObject.GetComponent<InteractionController>();
                // A target that is still Locked means the pointer is only passing over while the
                // object is held. Once the object's pointer up has cleared Locked, an exit deletes
                // it.
                if (interactionController && interactionController.Locked)
                {
                        return;
                }

                DecorationInteractionController decorationIC = TargetObject.GetComponent<DecorationInteractionController>();
                if (decorationIC && decorationIC.Locked)
                {
                        return;
                }
                // Objects whose names contain Body are removed through BodyController with a
                // sound; anything else is simply destroyed.
                if (TargetObject.name.Contains("Body"))
                {
                        AudioManager.Instance.PlayAudioEffect("effect_delete");
                        BodyController.Instance.RemoveBody();
                }
                else
                {
                        Destroy(TargetObject);
                }

        }

}
