/*
 * Holds string settings read from the cloud sheet "stringVars" once GBNHZinit reports loading, and
 * looks them up by name. One instance is found or created on demand and kept across scene loads.
 */
using System;
using System.Linq;
using UnityEngine;

public class LANRIDORGameConfig:MonoBehaviour
{
    [Serializable]
    public class ConfigVars
    {
        public string name;
        public string value;
    }

    private static LANRIDORGameConfig _instance;
    /// <summary>
    /// Uses any existing component in the scene, otherwise creates a "GameConfig" object.
    /// </summary>
    public static LANRIDORGameConfig Instance
    {
        get
        {
            if (!_instance)
            {
               _instance = FindObjectOfType<LANRIDORGameConfig>();
               if (!_instance)
               {
                   _instance = new GameObject("GameConfig").AddComponent<LANRIDORGameConfig>();
               }
               DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    
    ConfigVars[] cfg = new ConfigVars[]{};


    void Start()
    {
        _ = Instance;
        GBNHZinit.AddOnLoadListener(Listener);
    }

    private void Listener(bool b)
    {
        cfg = LANRIDORCloud.ReadSheet<ConfigVars>(GBNHZinit.CloudBalanceId, "stringVars");
        // The listener removes itself, so the sheet is read once per load event.
        GBNHZinit.RemoveOnLoadListener(Listener);
    }

    /// <summary>
    /// Returns an empty string until the sheet is read or when it has no rows. Otherwise it returns
    /// the first row whose name matches, or null if none matches.
    /// </summary>
    public static string Get(string key)
    {
        if (Instance.cfg.Length < 1)
        {
            return string.Empty;
        }
        return Instance.cfg.Where(x => x.name == key).Select(x => x.value).FirstOrDefault();
    }
}
