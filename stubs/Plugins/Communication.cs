// Stand-in for the communication module, which hands results to another application: it sends
// nothing anywhere and only holds the parameters it is given, keyed by their Id.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CommunicationManagerHandler : MonoBehaviour
{
    public List<CommunicationModule> CommunicationModules = new();
}

public class CommunicationModule
{
    public Dictionary<string, CommunicationParameter> Parameters = new();
}

public class DictionaryStringString : Dictionary<string, string> { }

public enum ParameterStatusType { OUTPUT }

public enum ParameterUIComponentType { TEXT }

public abstract class AParameter
{
    public enum Type { RESULTPARAMETER }
}

public class CommunicationParameter : AParameter
{
    public DictionaryStringString Name;
    public List<Object> UIComponents;
    public Type ParameterType;
    public string Suffix;

    public CommunicationParameter(DictionaryStringString name, ParameterStatusType status, ParameterUIComponentType uiComponentType,
        string defaultValue, object minimum, string description, string category, List<Object> uiComponents, object maximum,
        bool visible, Type parameterType, string prefix, string suffix, bool editable, int order)
    {
        Name = name;
        UIComponents = uiComponents;
        ParameterType = parameterType;
        Suffix = suffix;
    }

    // The same name gives the same Id, so a result given again replaces its entry.
    public string Id => string.Join("|", Name.Select(n => n.Key + "=" + n.Value)) + "|" + ParameterType;

    // The value comes as the Text among the UI components.
    public string Value => UIComponents.OfType<Text>().First().text;
}
