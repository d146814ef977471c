/*
 * Publishes the session's elapsed time as a visible result on the first communication module, but
 * only when the session is not time-limited.
 */
using System;
using Ookii.Dialogs;
using System.Collections.Generic;
using UnityEngine;
using Microsoft.Win32;
using Newtonsoft.Json;
using SimpleFileBrowser;
using States;
using SFB;
using UnityEngine.UI;

public class SaveManager : MonoBehaviour
{
    public CommunicationManagerHandler communicationManagerOutput;
    public void AddTimeToCommunicationManager()
    {
        if (!Singleton<Variables>.Instance.SessionTimeLimited)
        {
            // Formatted with no decimals, so 12.6 seconds becomes "13" with the suffix "s";
            // CommunicationModules must hold at least one module.
            AddResultToHandler(communicationManagerOutput.CommunicationModules[0], "Temps écoulé", "Elapsed time",
                Singleton<Variables>.Instance.SessionElapsedTime.ToString("F0"), "s", true);
        }
    }

    private void AddResultToHandler(CommunicationModule communicationModule, string nameFR, string nameEN, string result, string suffix, bool visible)
    {
        // Each call creates a new scene GameObject whose Text carries the result, and the
        // parameter refers to it in the second slot of its object list.
        Text text = new GameObject().AddComponent<Text>();
        text.text = result;
        CommunicationParameter communicationParameter = new CommunicationParameter(new DictionaryStringString(), ParameterStatusType.OUTPUT, ParameterUIComponentType.TEXT, "none", default, "",
            "", new List<UnityEngine.Object> { default, text, default, default, default, default, default }, default, visible, AParameter.Type.RESULTPARAMETER, "", suffix, false, 100);
        communicationParameter.Name["French"] = nameFR;
        communicationParameter.Name["English"] = nameEN;
        // Stored under the parameter's own Id through the module's Parameters indexer.
        communicationModule.Parameters[communicationParameter.Id] = communicationParameter;
    }
}
