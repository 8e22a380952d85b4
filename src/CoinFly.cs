/*
 * Fly coin.
 */
using UnityEngine;

public class CoinFly : MonoBehaviour
{
    [HideInInspector]
    public float Speed;

    private Transform target;
    
    void Start()
    {
        // The flight target is the coin button inside the UIGame interface.
        target = FindObjectOfType<UIGame>().transform.Find("FadeBtns/LeftUpBtns/CoinBtn");
    }

    void Update()
    {
        var dir = target.position - transform.position;
        // Speed is ten times the horizontal gap, e.g. a gap of 20 gives 200 units per second, so
        // the coin slows as it nears the button.
        var speed = Mathf.Abs(dir.x) / 0.1f;
        transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);

        // Within 4 units horizontally, the coin plays its sound and removes itself.
        if (Mathf.Abs(transform.position.x - target.position.x) < 4)
        {
            AudioManager.Instance.PlayAudioEffect("audio_coin");
            Destroy(gameObject);
        }
    }

    public void SetSpeed(float[] speeds)
    {
        // Each coin takes the speed at its sibling index, so speeds needs an entry for every
        // sibling.
        Speed = speeds[transform.GetSiblingIndex()];
    }
}
