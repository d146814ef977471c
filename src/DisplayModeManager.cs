/*
 * Links a toggle, a SwitchBox and a settings.cfg file of name=value lines that sits one folder
 * above the data path. Each Update writes the toggle state to the file, then reads the file back
 * to set the switch. SetSecondDisplayMode goes the other way, writing the file and setting the
 * toggle.
 */
using UnityEngine;
using Newtonsoft.Json.Bson;
using UnityEngine.Networking;
using System.IO;
using System;
using UnityEngine.UI;
using UnityEngine.XR;

public class DisplayModeManager : MonoBehaviour
{
    public Toggle gpv2_ghost;
    public SwitchBox displayModeSwitch;

    void Start()
    {
        displayModeSwitch.value = 0;
        AddParameterToSettingFile("enableSecondScreenDisplay", false);
    }

    void Update()
    {
        // Runs every frame, so the settings file is rewritten every frame.
        if (gpv2_ghost.isOn)
        {
            displayModeSwitch.value = 1;
            AddParameterToSettingFile("enableSecondScreenDisplay", true);
        }
        else
        {
            displayModeSwitch.value = 0;
            AddParameterToSettingFile("enableSecondScreenDisplay", false);
        }

        // The switch's final value comes from re-reading the file, not from the toggle directly.
        displayModeSwitch.value = GetBoolParameter("enableSecondScreenDisplay") ? 1 : 0;
    }
    

    public void SetSecondDisplayMode(int value)
    {
        if (value == 1)
        {
            SetScreenMode();
        }
        else
        {
            SetVRMode();
        }
    }

    public void SetVRMode()
    {
        Debug.Log("Set to VR mode");
        this.AddParameterToSettingFile("enableSecondScreenDisplay", false);
        gpv2_ghost.isOn = false;
        
    }

    public void SetScreenMode()
    {
        Debug.Log("Set to screen mode");
        this.AddParameterToSettingFile("enableSecondScreenDisplay", true);
        gpv2_ghost.isOn = true;

    }

    private void AddParameterToSettingFile(string parameterName, bool value)
    {
        var path = Application.dataPath + "/../settings.cfg";
        string newParameter = parameterName + "=" + value.ToString();


        // If there is no file, it is created holding only this parameter.
        if (!File.Exists(path))
        {
            File.WriteAllLines(path, new string[] { newParameter });
            return;
        }

        var configFile = File.ReadAllLines(path);
        for (int i = 0; i < configFile.Length; i++)
        {
            // The first line that starts with the name is replaced, and the whole file is
            // rewritten.
            if (configFile[i].StartsWith(parameterName))
            {
                configFile[i] = newParameter;
                File.WriteAllLines(path, configFile);
                return;
            }
        }

        // If no line matches, the parameter is appended at the end.
        var listConfigFile = new System.Collections.Generic.List<string>(configFile);
        listConfigFile.Add(newParameter);
        configFile = listConfigFile.ToArray();
        File.WriteAllLines(path, configFile);

    }

    private bool GetBoolParameter(string parameterName)
    {
        string path = Application.dataPath + "/../settings.cfg";

        if(File.Exists(path))
        {
            var lines = File.ReadAllLines(path);

            foreach(var line in lines)
            {
                if(line.StartsWith(parameterName))
                {
                    // The value is true if the text after "name=", lowercased, contains "true".
                    // For example, "enableSecondScreenDisplay=True" gives true, while a missing
                    // file or line gives false.
                    return line.Replace(parameterName + "=", "").ToLower().Contains("true");
                }
            }
        }

        return false;
    }
}
