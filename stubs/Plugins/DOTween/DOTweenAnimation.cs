// Stand-in for DOTween's DOTweenAnimation component (DG.Tweening): nothing moves; playing forward jumps
// to the end and invokes onComplete, playing backwards jumps to the start. State tells the host where it is.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public UnityEvent onComplete = new UnityEvent();

        /// <summary>
        /// "idle" until first played, then "forward" (at the end) or "backward" (at the start).
        /// </summary>
        public string State { get; private set; } = "idle";

        public void DOPlayForward()
        {
            // As in DOTween, a tween already at its end does not play or complete again.
            if (State == "forward")
            {
                return;
            }
            State = "forward";
            onComplete.Invoke();
        }

        public void DOPlayBackwards()
        {
            State = "backward";
        }
    }
}
