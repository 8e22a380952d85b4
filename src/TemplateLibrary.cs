using System.Collections.Generic;

/// <summary>
/// The collected looks; index i is shown in TemplateMask{i}.
/// </summary>
public class TemplateLibrary
{
    public List<Template> TemplateList = new List<Template>();
}
