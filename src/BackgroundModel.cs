/*
 * Shows a background sprite loaded from ResPath, and stores copies of this model as the Background
 * of one given template or of every body's template under BodyController.
 */
using UnityEngine;

public class BackgroundModel : UnitModel
{
    public BackgroundModel() { }


    public override void Load(Transform backgroundTran)
    {
        backgroundTran.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(ResPath);
    }

    public override void Unload(Transform body)
    {
    }

    public override void AddToTemplate(Template template)
    {
        template.Background = Clone() as BackgroundModel;
    }

    
    public void AddToAllTemplate()
    {
        Transform bodyTran = BodyController.Instance.transform;
        // Every child of BodyController's transform must carry a BodyDecorator, and each child
        // gets the result of its own Clone call.
        for(int i = 0; i < bodyTran.childCount; i++)
        {
            bodyTran.GetChild(i).GetComponent<BodyDecorator>().BodyTemplate.Background = Clone() as BackgroundModel;
        }
    }
}
