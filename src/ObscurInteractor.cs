/*
 * Makes an object dismiss itself on click, but only after DelayInteractSpan seconds have passed
 * since it was last enabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;

public class ObscurInteractor : MonoBehaviour, IPointerClickHandler
{
        public float DelayInteractSpan;
        public EFadeType FadeType;
        private bool canInteract;

        private void OnEnable()
        {
                canInteract = false;
                // Disabling the object stops this coroutine, so each enable restarts the full
                // wait. WaitForSeconds counts scaled time.
                StartCoroutine(DelayInteraction());
        }

        private IEnumerator DelayInteraction()
        {
                yield return new WaitForSeconds(DelayInteractSpan);
                canInteract = true;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
                if (canInteract)
                {
                        // Cleared before acting so that a second click cannot run the fade twice.
                        // With any other FadeType the object stays and ignores clicks until it is
                        // enabled again.
                        canInteract = false;
                        switch (FadeType)
                        {
                                case EFadeType.Disable:
                                        gameObject.SetActive(false);
                                        break;
                                case EFadeType.Destory:
                                        Destroy(gameObject);
                                        break;
                                default:
                                        break;
                        }
                }
        }
}
