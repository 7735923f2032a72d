using UnityEngine.Analytics;
using JsonFx.Json;
using UnityEngine;
using System.Collections.Generic;
using CarsAndDriversEnums;
using System.Linq;

/// <summary>
/// Boot switches are read once from PlayerPrefs and come from the previous run; runtime switches
/// arrive with the configuration asset and are saved as the next run's boot switches.
/// </summary>
public class KillSwitchDatabase : ConfigurationAssetLoader
{


    // Version number for kill switches. If the kill switch list changes then the version number must be incremented
    //  so that the game then loads fresh kill switches from PlayerPrefs next startup.
    private const int DataVersion = 1;

    // Keys for kill switches until active switch ps are loaded from server
    public const string KS_FACEBOOK = "Facebook";
    public const string KS_TWITTER = "Twitter";
    public const string KS_RYF = "RaceYourFriends";
    public const string KS_ADS_ADCOLONY = "AdColony";
    public const string KS_ADS_MOPUB = "MoPub";
    public const string KS_ADS_TAPJOY = "TapJoy";
    public const string KS_ADS_UNITY = "UnityAds";
    public const string KS_METRICS_BA = "BAMetrics";
    public const string KS_METRICS_NM = "NMMetrics";
    public const string KS_METRICS_FLURRY = "FlurryMetrics";
    public const string KS_METRICS_APSALAR = "ApsalarMetrics";
    public const string KS_METRICS_UASDK = "UASDKMetrics";

    // Key for player prefs
    private readonly string KillSwitchPreferencesKey = "KillSwitches-V" + DataVersion;

    // Empty dictionary represented as a string
    private const string EmptyJSONDict = "{}";

    // Each dictionary collection contains system names with a bool (true/false) value to indicate whether
    // the system has been killed off or not. These dictionaries will usually only contain systems with a 
    // negative value. Other places are responsible for checking if the system id is present in the dictionary
    // and then returning the corresponding value
    private System.Collections.Generic.Dictionary<string, bool> BootSwitches = new System.Collections.Generic.Dictionary<string, bool>();
    /// <summary>
    /// Stays null until the configuration asset parses; runtime queries answer false meanwhile.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, bool> RuntimeSwitches;

    // Event signalling runtime switches have been loaded
    public delegate void RuntimeKillswitchesLoaded();
    /// <summary>
    /// Raised only after a non-null parse; static, so subscribers need no instance.
    /// </summary>
    public static event RuntimeKillswitchesLoaded onRuntimeKillswitchesLoaded;

    // Remember the properties BootSwitches and RuntimeSwitches stores strings as Key, bool as Value 
    // There is different property key lables Runtime/Boot and file content is different, but the serializer deserializes to a capsulated dictionary which is as shown above.

    public KillSwitchDatabase() : base(CSRAssetTypes.configuration_file, "KillSwitchConfiguration")
    {
        // With nothing saved, "{}" yields an empty dictionary.
        string StringBootSwitches = PlayerPrefs.GetString(KillSwitchPreferencesKey, EmptyJSONDict);
        var dict = JsonConverter.DeserializeObject<Dictionary<string,bool>>(StringBootSwitches);
        // On a null parse the empty BootSwitches stays and nothing is mirrored to AndroidSpecific.
        if(dict != null)
        {
            BootSwitches = dict;
            foreach (var kvp in dict)
            {
                UpdateDevicePlayerPrefsBool(kvp.Key, kvp.Value); //apply parsed file contents to player preferences dictionary 
            }
        }
    }

    // Used on AndroidSpecific. Because we are using static and PPTaskServiceController from a non
    // Unity thread (UASDKWrapper), 
    // any interaction from UASDKWrapper with the methods in AndroidSpecific is discarded
    // so we need to get the state of the PPTask kill switch in the UnityMainThread.
    private void UpdateDevicePlayerPrefsBool(string prefsKey, bool prefsValue)
    {
        AndroidSpecific.UpdatePlayerPrefsBool(prefsKey, prefsValue);
    }


    protected override void ProcessEventAssetDataString(string assetDataString)
    {
        var dict = JsonConverter.DeserializeObject<Dictionary<string,bool>>(assetDataString);
        if(dict != null)
        {
            // Replaces the whole set; switches absent from the new data count as on.
            RuntimeSwitches = dict;

            // Let other classes know runtime switches have been published
            if (onRuntimeKillswitchesLoaded != null)
            {
                onRuntimeKillswitchesLoaded();
            }
        }

        // Runs even when parsing fails, writing back whatever runtime set was held before.
        WriteRuntimeSwitchesToBootFile();
    }

    /// <summary>
    /// Stores dynamically loaded runtime switches in player prefs so that on the next launch
    /// of the game fresh new kill switches are loaded straight after updating the player prefs.
    /// 
    /// We do not know how Unity interacts with player prefs inbetween closing and restarting the app so
    /// saving straight after setting is important
    /// </summary>
    private void WriteRuntimeSwitchesToBootFile()
    {
        string StringRuntimeSwitches = JsonConverter.SerializeObject(RuntimeSwitches, true);
        // A null serialisation result stores "{}" so the next start still parses.
        PlayerPrefs.SetString(KillSwitchPreferencesKey, StringRuntimeSwitches ?? EmptyJSONDict);
        PlayerPrefs.Save();        
    }

    /// <summary>
    /// Systems missing from the boot set count as on.
    /// </summary>
    public bool IsSwitchedOffAtBootTime(string system)
    {
        // Hard coded switches like KS_ADS_UNITY is the only user of this, lets keep it that way!
        // Could should be removed all together.
        return (BootSwitches.ContainsKey(system)) ? BootSwitches[system] : false;
    }

    public bool IsSwitchedOffAtRuntime(string system)
    {
        return (RuntimeSwitches != null && RuntimeSwitches.ContainsKey(system)) ? RuntimeSwitches[system] : false;
    }
}
