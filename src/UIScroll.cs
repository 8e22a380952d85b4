using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// UI Scroll的UIScroll类
/// </summary>
public class UIScroll : MonoBehaviour {
    [SerializeField]
    public ScrollRect ScrollRect;
    [SerializeField]
    public RectTransform Content, ThirContentDup;
    [SerializeField]
    public GridLayoutGroup Grid;

    private bool isApproaching;
    private float approachSpeed = 7;

	// Use this for initialization
	void Start () {
    
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    #region 与Drag相关

    public void OnBeginDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }

    /// <summary>
    /// This eases the content's y toward targetY every frame and stops once it is within 0.1. It runs
    /// only while isApproaching stays true.
    /// </summary>
    private IEnumerator ApproachingTo(int targetY)
    {
        while(isApproaching)
        {
            var position = Content.localPosition;
            position.y = Mathf.Lerp(Content.localPosition.y, targetY, approachSpeed * Time.deltaTime);
            Content.localPosition = position;
                
            if (Mathf.Abs(Content.localPosition.y - targetY) < 0.1f)
            {
                isApproaching = false;
            }
            yield return null;
        }
    }
    #endregion

    #region 与Scroll相关
    public void OnScrollThirContent(Vector2 normalizedPosition)
    {
        // Copies the scroll position so the duplicate content scrolls in step with the main
        // content.
        ThirContentDup.anchoredPosition = Content.anchoredPosition;
    }

    #endregion
}
