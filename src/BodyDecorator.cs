/*
 *Manage whole body status.
 */
using UnityEngine;
using UnityEngine.UI;

public class BodyDecorator : MonoBehaviour
{
    public Transform Body;
    public Template BodyTemplate;
    public bool IsInitial = false;

    void Start()
    {
        // Body is this object's own transform, while templates are loaded onto
        // BodyController.Instance.Body.
        Body = this.transform;
        if (IsInitial)
        {
            // An initial body restores the late template that was saved when focus was lost.
            LoadTemplate(DataManager.Instance.LateTemplate);
        }
        else
        {
            //Get default body template.
            BodyTemplate = DataManager.Instance.InitialTemplate.Clone();
            BodyTemplate.Background = BodyController.Instance.CurrentBackground;
            BodyTemplate.Load(BodyController.Instance.Body,null);
        }
    }

    public void LoadTemplate(Template template)
    {
        
        // Keeps a clone of the applied template rather than the passed instance.
        template.Load(BodyController.Instance.Body, BodyController.Instance.BackgroundTran);
        BodyTemplate = template.Clone();
        
    }
}
