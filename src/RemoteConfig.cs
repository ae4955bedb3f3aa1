/*
 * Starts Firebase, sets a default of false for config_adDisplay and fetches Remote Config. After a
 * successful fetch it activates the values, then initialises ads through LoadAdmobAd if the flag
 * is true. Awake sets the static Instance before Start runs the dependency check. Within this
 * class, DisplayData runs only after a successful fetch.
 */
using Firebase.RemoteConfig;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class RemoteConfig : MonoBehaviour
{
    public static RemoteConfig Instance { get; set; }

    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    private bool adDisplay;

    void Start()
    {
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            // Initialisation happens only when the dependency check reports Available; any other
            // status is logged as an error and nothing further runs.
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {
                InitializeFirebase();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }
    void Awake()
    {
        Instance = this;
    }
    void InitializeFirebase()
    {
        System.Collections.Generic.Dictionary<string, object> defaults =
          new System.Collections.Generic.Dictionary<string, object>();

        // These are the values that are used if we haven't fetched data from the
        // server
        // yet, or if we ask for values that the server doesn't have:
        defaults.Add("config_adDisplay", false); // show ad
        FirebaseRemoteConfig.SetDefaults(defaults);
        Debug.Log("RemoteConfig configured and ready!");
        FetchData();
    }
    public void FetchData()
    {
        Debug.Log("Fetching data...");
        Task fetchTask = FirebaseRemoteConfig.FetchAsync();
        fetchTask.ContinueWith(FetchComplete);
    }
    void FetchComplete(Task fetchTask)
    {
        if (fetchTask.IsCanceled)
        {
            Debug.Log("Fetch cancelled.");
        }
        else if (fetchTask.IsFaulted)
        {
            Debug.Log("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            Debug.Log("Fetch completed successfully!");
        }

        // The task state above only drives logging. Whether values get used depends on
        // LastFetchStatus.
        var info = FirebaseRemoteConfig.Info;
        switch (info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Fetched values must be activated before GetValue returns them.
                FirebaseRemoteConfig.ActivateFetched();
                Debug.Log(string.Format("Remote data loaded and ready (last fetch time {0}).",
                           info.FetchTime));
                DisplayData();
                break;
            case LastFetchStatus.Failure:
                // Only the Error and Throttled reasons are logged, and any other reason passes
                // without a message.
                switch (info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        Debug.Log("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        Debug.Log("Fetch throttled until " + info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                Debug.Log("Latest Fetch call still pending.");
                break;
        }
    }

    public void DisplayData()
    {
        // This returns the false default when the key was never fetched.
        adDisplay = FirebaseRemoteConfig.GetValue("config_adDisplay").BooleanValue;
        Debug.Log("adDisplay:" + adDisplay);
        if(adDisplay)
            LoadAdmobAd.Instance.InitializeAds();
    }
}
