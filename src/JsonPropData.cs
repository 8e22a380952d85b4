/*
 * Holds the prop, eye and outer definition lists, each starting empty.
 */
using System.Collections.Generic;

public class JsonPropData  
{
    public List<PropData> PropDataList = new List<PropData>();
    public List<EyeData> EyeDataList = new List<EyeData>();
    public List<OuterData> OuterDataList = new List<OuterData>();
}
