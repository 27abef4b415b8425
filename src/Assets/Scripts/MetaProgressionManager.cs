using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Debug = UnityEngine.Debug;


/// <summary>
/// The Class that manages Metaprogressions. Data is stored in a seperate save file as not to be mixed up with Save Player Prefs which
/// is cleared when the player is dead. This saves player prefs for Most killed etc
/// </summary>
public class MetaProgressionManager : MonoBehaviour
{
    public static MetaProgressionManager Instance { get; private set; }
    public MetaProgSaveData PlayerProgress;

    string MetaProgFile = "PlayerProgression.json";

    /// <summary>
    /// Survives scene loads. The file load below also runs in a duplicate after its Destroy is
    /// queued, but Instance keeps the first manager.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        LoadPlayerMetaProgressionFromFile();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Helper Function -> concatanates the folder with the filename
    /// </summary>
    /// <param name="fileName"> The filename of the save file</param>
    /// <returns></returns>
    private string GetFilePath(string fileName)
    {
        return Application.persistentDataPath + "/" + fileName;
    }

    /// <summary>
    /// Helper Function -> Reads from the file! As simple as that really.
    /// </summary>
    /// <param name="fileName"> The save file name</param>
    private string ReadFromFIle(string fileName)
    {
        string result;
        string path = GetFilePath(fileName);
        if (File.Exists(path))
        {
            using (StreamReader reader = new StreamReader(path))
            {
                result = reader.ReadToEnd();
            }
        }
        else
        {
            Debug.LogWarning("File not found");
            return "Success";
        }
        return result;
    }

    /// <summary>
    /// Rebuilds PlayerProgress from the file, then adds every MetaProgression type missing from it,
    /// so upgrades added later appear in old saves with default values.
    /// </summary>
    public void LoadSettings()
    {
        PlayerProgress = new MetaProgSaveData();
        string json = ReadFromFIle(MetaProgFile);
        PlayerProgress = ReadProgressData(json);

        LoadAllMetaprogressionsIntoList();

    }

    /// <summary>
    /// Helper Function -> builds the save data from json, creating list entries only for the MetaProgression types named in the file
    /// </summary>
    /// <param name="json"> The save file contents</param>
    private MetaProgSaveData ReadProgressData(string json)
    {
        // The save is written with TypeNameHandling.All, so the list may arrive wrapped as an
        // object holding "$type" and "$values". It is unwrapped here.
        JObject root = JObject.Parse(json);
        JToken entries = root["metaProgressions"];
        // The list is removed before ToObject, so only the remaining fields such as SoulsAvailable
        // are bound generically. The entries are built one by one below.
        root.Remove("metaProgressions");
        if (entries is JObject wrapped)
        {
            entries = wrapped["$values"];
        }

        MetaProgSaveData data = root.ToObject<MetaProgSaveData>();
        data.metaProgressions = new List<MetaProgression>();
        if (entries is JArray array)
        {
            foreach (JObject entry in array.OfType<JObject>())
            {
                // Each entry's "$type" picks its class. Unknown, non-MetaProgression or abstract
                // types are dropped instead of failing the whole load.
                Type type = Type.GetType((string)entry["$type"] ?? "", false);
                if (type != null && type.IsSubclassOf(typeof(MetaProgression)) && !type.IsAbstract)
                {
                    data.metaProgressions.Add((MetaProgression)entry.ToObject(type));
                }
            }
        }
        return data;
    }

    /// <summary>
    /// Scans every loaded assembly and adds one default instance of each concrete MetaProgression.
    /// Duplicates are matched by UpgradeName, not by type. Activator needs a parameterless
    /// constructor on each subclass.
    /// </summary>
    public void LoadAllMetaprogressionsIntoList()
    {
        AppDomain domain = AppDomain.CurrentDomain;
        Assembly[] AssemblyArray = domain.GetAssemblies();

        foreach (Assembly ThisAssem in AssemblyArray)
        {
            foreach (Type type in ThisAssem.GetTypes())
            {
                if (type.IsSubclassOf(typeof(MetaProgression)) && !type.IsAbstract)
                {

                    MetaProgression metaprog = Activator.CreateInstance(type) as MetaProgression;

                    if(metaprog != null)
                    {
                        if (!PlayerProgress.metaProgressions.Any(x => x.UpgradeName == metaprog.UpgradeName))
                        {
                            PlayerProgress.metaProgressions.Add(metaprog);
                        }
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// Loads the meta progression file, or creates and writes a new one if there is none
    /// </summary>
    private void LoadPlayerMetaProgressionFromFile() 
    {
        //get the full system file path

        string path = GetFilePath(MetaProgFile);

        if (File.Exists(path))
        {
            Debug.Log("Meta Progress Already exists, load file!");
            LoadSettings();
        }
        else
        {
            // With no file, start from all the defaults and write the file at once, so later
            // starts take the load path.
            PlayerProgress = new MetaProgSaveData();
            LoadAllMetaprogressionsIntoList();

            SaveSettings(); // Write the PlayerPref file before we use it.
        }

    }

    /// <summary>
    /// Takes PlayerPreferences and serializes and then writes to the file
    /// it always serializes to the PlayerPref file
    /// </summary>
    public void SaveSettings()
    {
        //check how long json takes to serialize
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        // TypeNameHandling.All writes "$type" on every object, which ReadProgressData needs to
        // rebuild the subclasses.
        string json = JsonConvert.SerializeObject(PlayerProgress, new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.All
        });

        //Write the Json to the Player prefs file path.
        WriteToFile(MetaProgFile, json);

        stopwatch.Stop();
        Debug.Log("saving Meta prog took :" + stopwatch.ElapsedMilliseconds.ToString() + " Milliseconds");
    }
    private void WriteToFile(string fileName, string json)
    {
        //concatanate the path
        string path = GetFilePath(fileName);
        //create the file stream at the path, replacing any existing file
        using (FileStream fileStream = new FileStream(path, FileMode.Create))
        {
            //write the text into the save file.
            using (StreamWriter writer = new StreamWriter(fileStream))
            {
                writer.Write(json);
            }
        }
    }
}
