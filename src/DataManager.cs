/*
 * Wraps PlayerPrefs with getters that return the caller's default when the key is null, empty or
 * absent, and setters that skip null or empty keys and can save to disk at once. Bools and dates
 * have no PlayerPrefs type, so they are stored as strings and parsed back, and a failed parse
 * falls back to the default. On top of that it keeps a list of game entries fetched from a web API
 * as a serialized string, refreshed at most once every three days when ServerDataCache is read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    public const string API_URL = "http://games.example/api/games/getGameData/android/";

    public bool HasKey(string key)
    {
        return !string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key);
    }

    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }

    public void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void Save()
    {
        PlayerPrefs.Save();
    }

    #region Set Functions

    public void SetInt(string key, int value, bool instantly = false)
    {
        if (!string.IsNullOrEmpty(key))
        {
            PlayerPrefs.SetInt(key, value);

            if (instantly) PlayerPrefs.Save();
        }
    }


    public void SetFloat(string key, float value, bool instantly = false)
    {
        if (!string.IsNullOrEmpty(key))
        {
            PlayerPrefs.SetFloat(key, value);

            if (instantly) PlayerPrefs.Save();
        }
    }

    public void SetString(string key, string value, bool instantly = false)
    {
        if (!string.IsNullOrEmpty(key))
        {
            PlayerPrefs.SetString(key, value);

            if (instantly) PlayerPrefs.Save();
        }
    }


    public void SetBool(string key, bool value, bool instantly = false)
    {
        if (!string.IsNullOrEmpty(key))
        {
            // bool.ToString writes True or False, which GetBool reads back through
            // Convert.ToBoolean.
            PlayerPrefs.SetString(key, value.ToString());

            if (instantly) PlayerPrefs.Save();
        }
    }

    public void SetDate(string key, DateTime value, bool instantly = false)
    {
        if (!string.IsNullOrEmpty(key))
        {
            // Written in the invariant culture's format, which drops milliseconds. GetDate parses
            // with the same culture and falls back to the default when parsing fails.
            PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture));

            if (instantly) PlayerPrefs.Save();
        }
    }

    #endregion

    #region GetFunctions

    public int GetInt(string key, int defaultValue = -1)
    {
        int returnValue = defaultValue;

        if (!string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key))
        {
            returnValue = PlayerPrefs.GetInt(key);
        }

        return returnValue;
    }


    public float GetFloat(string key, float defaultValue = -1)
    {
        float returnValue = defaultValue;

        if (!string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key))
        {
            returnValue = PlayerPrefs.GetFloat(key);
        }

        return returnValue;
    }

    public string GetString(string key, string defaultValue = "")
    {
        string returnValue = defaultValue;

        if (!string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key))
        {
            returnValue = PlayerPrefs.GetString(key);
        }

        return returnValue;
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        bool returnValue = defaultValue;

        if (!string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key))
        {
            try
            {
                // Convert.ToBoolean accepts True or False in any letter case; any other text
                // throws, and the catch keeps the default.
                returnValue = Convert.ToBoolean(PlayerPrefs.GetString(key));
            }
            catch
            {
            }
        }

        return returnValue;
    }

    public DateTime GetDate(string key, DateTime defaultValue = new DateTime())
    {
        DateTime returnValue = defaultValue;

        if (!string.IsNullOrEmpty(key) && PlayerPrefs.HasKey(key))
        {
            try
            {
                returnValue = Convert.ToDateTime(PlayerPrefs.GetString(key), CultureInfo.InvariantCulture);
            }
            catch
            {
            }
        }

        return returnValue;
    }

    #endregion

    private void Start()
    {
        // Reading ServerDataCache here also starts a server request when the last refresh is older
        // than three days, as on a first run with no stored timestamp.
        if (ServerDataCache.Count > 0) IsMoreGamesDataReady = true;
    }

    public DateTime LastServerRefresh
    {
        get
        {
            // An absent or unparseable key yields the default DateTime, which equals
            // DateTime.MinValue.
            var returnValue = GameManager.Current.dataManager.GetDate("LastServerRefresh", new DateTime());

            if (returnValue.Equals(new DateTime()))
            {
                returnValue = DateTime.MinValue;
                // Writing the value back makes the key exist from then on.
                LastServerRefresh = returnValue;
            }

            return returnValue;
        }
        set
        {
            GameManager.Current.dataManager.SetDate("LastServerRefresh", value);
        }
    }

    public bool IsMoreGamesDataReady { get; set; }

    public List<NorneliaGameData> ServerDataCache
    {
        get
        {
            if (LastServerRefresh + TimeSpan.FromDays(3) < DateTime.UtcNow)
            {
                // Stamping the time before the request starts keeps later reads in the same window
                // from starting more requests.
                LastServerRefresh = DateTime.UtcNow;
                // The stored list stays as it is until a non-empty response arrives.
                StartCoroutine(GetNorneliaGamesData());
            }

            string mgCacheList = GameManager.Current.dataManager.GetString("NorneliaGamesServerData", string.Empty);

            // An empty store gives a new empty list; otherwise the stored string is deserialized
            // on every read.
            return string.IsNullOrEmpty(mgCacheList) ? new List<NorneliaGameData>() : Helpers.DeSerializeObject<List<NorneliaGameData>>(mgCacheList);
        }


        set
        {
            // Stored through SetString without an immediate save.
            string mgCacheList = Helpers.SerializeObject(value);
            GameManager.Current.dataManager.SetString("NorneliaGamesServerData", mgCacheList);
        }
    }

    public IEnumerator GetNorneliaGamesData()
    {
        Debug.Log("server request for moregames");

        WWW www = new WWW(API_URL);
        // C# forbids yield return inside a try that has a catch, so the download wait sits before
        // it.
        yield return www;

        try
        {
            string serializedString = www.text;
            DataPack incomingData = JsonUtility.FromJson<DataPack>(serializedString);

            // An empty response leaves the cache and IsMoreGamesDataReady unchanged.
            if (incomingData.List.Count > 0)
            {
                ServerDataCache = incomingData.List;
                IsMoreGamesDataReady = true;
            }

            Debug.Log("More Games Refreshed.");

            www.Dispose();
            www = null;
        }
        catch (Exception ex)
        {
            // Back-dating the stamp by two days makes the three-day check pass again one day
            // later, so a failed request is retried after about a day.
            LastServerRefresh = DateTime.UtcNow - TimeSpan.FromDays(2);
            Debug.Log(ex.Message);
            www.Dispose();
        }
    }
}
