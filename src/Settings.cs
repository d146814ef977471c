/*
 * Keeps one persistent key/value store, read from settings.cfg in the folder above the data
 * folder, and exposes it through static typed getters and setters. Awake claims the static
 * instance, loads the file into the dictionary and makes the object survive scene loads; a second
 * copy destroys itself. Getters fetch the raw string and convert it with a parser. Setters turn
 * values into strings and pass them to Set, which may write the whole dictionary back through
 * Save. Every static member goes through instance, so Awake must have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Settings : MonoBehaviour
{
    // Static instance of Settings which allows it to be accessed by any other script.
    public static Settings instance = null;
    /// <summary>
    /// Used only in Awake to build the colored rich-text prefix for log lines.
    /// </summary>
    public Color debugColor = new Color(0.5f,0.5f,0.5f);
    /// <summary>
    /// Holds raw string values; the typed getters parse them on each call.
    /// </summary>
    public Dictionary<string, string> settings = new Dictionary<string, string>();
    protected string  _debugPrefix;

    /// <summary>
    /// Only decides whether adding a new key through Set writes the file.
    /// </summary>
    public bool saveOnModification;


    //Awake is always called before any Start functions
    void Awake()
    {
        //Check if instance already exists
        if (instance == null || instance == this)
        {
            //if not, set instance to this
            instance = this;
            _debugPrefix = "<color=#" + ColorUtility.ToHtmlStringRGB(debugColor) + "><b>[Settings]</b></color> ";
            Load();
            // Unity's DontDestroyOnLoad applies only to root objects, so the object is detached
            // from its parent first.
            this.transform.SetParent(null);
        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    private void Load()
    {
        // The "/../" makes the path resolve to the folder that contains the data folder.
        string settingsFile = Application.dataPath + "/../settings.cfg";
        Debug.Log(_debugPrefix + "Load settings");
        if(System.IO.File.Exists(settingsFile))
        {
            using(System.IO.StreamReader sr = new System.IO.StreamReader(settingsFile))
            {
                String line = "";
                while ((line = sr.ReadLine()) != null)
                {
                    // A line must contain exactly one '=': "volume=0.8" gives key volume and value
                    // 0.8, while "a=b=c" splits into three parts and is logged as unreadable;
                    // "key=" is accepted with an empty value.
                    string[] keyValue = line.Split('=');
                    if(line.Length>0 && keyValue.Length == 2 && keyValue[0]!="")
                    {
                        string key = keyValue[0];
                        string value = keyValue[1];
                        // With duplicate keys, the later line in the file wins.
                        if(settings.ContainsKey(keyValue[0]))
                        {
                            Debug.Log(_debugPrefix + "Warning : Already set setting " + key + "!");
                            settings[key] = value;
                        }
                        else
                        {
                            Debug.Log(_debugPrefix + "New parameter : " + key + " = " + value);
                            settings.Add(key, value);
                        }
                    }
                    else
                    {
                        Debug.Log(_debugPrefix + "Can't read line : " + line);
                    }
                }
            }
        }
        else
        {
            Debug.Log(_debugPrefix+"Create file at : "+settingsFile);
            // Disposing closes the handle that Create returns, so the file is not left open.
            System.IO.File.Create(settingsFile).Dispose();
        }
    }

    private void Save()
    {
        string path = Application.dataPath + "/../settings.cfg";
        Debug.Log(_debugPrefix+"Save settings");
        // Nothing is written if the file is absent; Load normally creates it.
        if(System.IO.File.Exists(path))
        {
            try{ 
                // The file is overwritten and every entry is rewritten, so only the dictionary's
                // current content remains.
                using(System.IO.StreamWriter sw = new System.IO.StreamWriter(path))
                {
                    foreach(KeyValuePair<string,string> kv in settings)
                    {
                        sw.WriteLine(kv.Key+"="+kv.Value);
                    }
                }
            }
            catch(Exception e){ Debug.Log(_debugPrefix+"Error while saving file: "+e); }
        }
    }

    public static Boolean Exists(string key)
    {
        return instance.settings.ContainsKey(key);
    }

    /// <summary>
    /// A missing key throws ArgumentException with the key as the parameter name, and any parser
    /// exception is rethrown as FormatException.
    /// </summary>
    protected static T Get<T>(string key, Func<string, T> parser)
    {
        if(!Exists(key))
            throw new ArgumentException("Parameter doesn't exist", key);
        
        try{
            return parser(instance.settings[key]);
        }
        catch(Exception e){ throw new FormatException("Can't parse argument, reason: "+e); }
    }

    public static string GetString(string key)
    {
        return Get<string>(key, val => val);
    }

    public static bool GetBool(string key)
    {
        return Get<bool>(key, val => bool.Parse(val));
    }

     public static int GetInt(string key)
     {
         return Get<int>(key, val => int.Parse(val));
     }

     public static float GetFloat(string key)
     {
         return Get<float>(key, val => float.Parse(val));
     }

    /// <summary>
    /// A new key is saved only when saveOnModification is set, but overwriting an existing key
    /// always calls Save.
    /// </summary>
    protected static void Set(string key, string value, bool addIfAbsent)
    {
        if(!Exists(key))
        {
            if(addIfAbsent)
            {
                instance.settings.Add(key,value);
                if(instance.saveOnModification)
                    instance.Save();
            }
            else
                throw new ArgumentException("Parameter doesn't exist", key);
            return;
        }
        instance.settings[key] = value;
        instance.Save();
    }

    public static void SetString(string key, string value, bool addIfAbsent=false)
    {
        Set(key, value, addIfAbsent);
    }

    public static void SetBool(string key, bool value, bool addIfAbsent=false)
    {
        // This produces "True" or "False", which bool.Parse in GetBool reads back.
        Set(key, value.ToString(), addIfAbsent);
    }
    
    public static void SetInt(string key, int value, bool addIfAbsent=false)
    {
        Set(key, value.ToString(), addIfAbsent);
    }

    public static void SetFloat(string key, float value, bool addIfAbsent=false)
    {
        Set(key, value.ToString(), addIfAbsent);
    }
}
