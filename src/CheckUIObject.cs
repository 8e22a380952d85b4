/*
 * On each left mouse press, raycasts the pointer position against one canvas and hides TargetObj
 * unless some UI object under the pointer has a name containing CheckStr.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
/// <summary>
/// Check if touched prop.
/// </summary>
public class CheckUIObject : MonoBehaviour {

    public GraphicRaycaster CanvasUI;
    public GameObject TargetObj;
    public string CheckStr;
    bool hasTarget;
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            List<RaycastResult> results=GetUIObject(Input.mousePosition);
            foreach (var item in results)
            {
                if (item.gameObject.name.Contains(CheckStr))
                {
                    hasTarget = true;
                    break;
                }
            }
            if (!hasTarget)
            {
                TargetObj.SetActive(false);
            }
            // Reset after every press, so a hit on one click never carries over to the next.
            hasTarget = false;
        }
    }
    public List<RaycastResult> GetUIObject(Vector2 pos)
    {

        // Builds a pointer event at the given screen point, so the canvas raycaster can be queried
        // outside the event system's own dispatch.
        PointerEventData eventData = new PointerEventData(EventSystem.current) { pressPosition = pos, position = pos };
        List<RaycastResult> results = new List<RaycastResult>();
        CanvasUI.Raycast(eventData, results);
        return results;
    }
}
