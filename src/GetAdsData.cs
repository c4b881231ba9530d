/*
 * Downloads the ad configuration, caches it in PlayerPrefs and parses it by plain string splitting
 * into AdData records. InitializeAds is a coroutine: callers start it and wait for hasData, which
 * only CreateInfo sets to true. Lookups then match records by adName. CheckIfAdExistByString and
 * GetAdCodeByString find nothing while ads are removed, and CheckBootUpAd chooses a start flag
 * from the StartUp preference that RefreshAdsData writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Utils;

[System.Serializable]
public class AdData
{
    /// <summary>
    /// These fields are filled by position from one record's fields: trail_marker, adv_type,
    /// api_key, show_in_first_time, show_in_second_time.
    /// </summary>
    public string adName, adType, adKey;
    public bool showOnFirstStart;
    public bool showOnSecondStart;
}

public class GetAdsData : IDisposable, IDependency
{
    const string ADSPREF = "AdvertisementInformation";

    private List<AdData> adDataArray = new List<AdData>();
    
    private GameObject current;

    private string adsInfo;
    public bool hasData = false;
    public bool showOnFirstBoot;
    public bool showOnSecondBoot;
    public string url;
    
    public IEnumerator InitializeAds()
    {
        

        // hasData is cleared first so that waiters block until this run parses a config; it stays
        // false when nothing is parsed.
        hasData = false;

        if(!PlayerPrefs.HasKey("adsBundleVersion")) //Not having an adsbundle version causes the plugin to crash apparently
        {
            int version = UnityEngine.Random.Range(0, 2); // 50/50 chance to split traffic to A/B testing servers
            PlayerPrefs.SetInt("adsBundleVersion", version);
        }

        // A stored 1 gives the .A suffix and a stored 0 gives .B, so each install keeps the same
        // suffix across runs.
        var versionCode = PlayerPrefs.GetInt("adsBundleVersion") == 1 ? ".A" : ".B";

        url = "http://ads-config.example/trailsystem/api/get?os=android&bundleid="+ GlobalAppInfoData.AndroidAdsDataBundleID + versionCode;

        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            if(url != string.Empty && url != "unexpected_platform")
            {
                WWW www = new WWW(url);
                yield return www;

                // An error answer's body is an error page, not a config, so it counts as nothing.
                adsInfo = string.IsNullOrEmpty(www.error) ? www.text : string.Empty;
                www.Dispose();

                // If the download fails or returns nothing, the last cached config is used.
                if (adsInfo == string.Empty && PlayerPrefs.GetString(ADSPREF) != string.Empty)
                    adsInfo = PlayerPrefs.GetString(ADSPREF);

                adDataArray.Clear();

                // An empty array "[]" is neither cached nor parsed, so the list stays cleared and
                // hasData stays false.
                if (adsInfo != string.Empty && adsInfo != "[]")
                {
                    PlayerPrefs.SetString(ADSPREF, adsInfo);
                    CreateInfo(adsInfo);
                }
            }
            else if(PlayerPrefs.GetString(ADSPREF) != string.Empty)
            {
                adsInfo = PlayerPrefs.GetString(ADSPREF);

                if (adsInfo != string.Empty && adsInfo != "[]")
                {
                    CreateInfo(adsInfo);
                }
            }          
        }
        else
        {
            adDataArray.Clear();
        }                       
    }

    private void CreateInfo(string info)
    {
        // For text like
        // [{"trail_marker":"AD3B","adv_type":"x","api_key":"k","show_in_first_time":"1","show_in_second_time":"0"},{...}],
        // this split gives one string per record. The steps below turn commas into newlines, strip
        // brackets, braces, quotes and backslashes, and drop the labels, leaving the lines AD3B,
        // x, k, 1, 0.
        string[] values = info.Split(new string[] { "},{" }, System.StringSplitOptions.RemoveEmptyEntries);

        int length = values.Length;
        for (int i = 0; i < length; i++)
        {
            string infoValue = values[i].Replace(",", "\n");
            infoValue = Regex.Replace(infoValue, "[[{]|[}]]|[\"]|[{]|[}]",string.Empty);
            infoValue = infoValue.Replace("\\", string.Empty);
            infoValue = infoValue.Replace("trail_marker:", string.Empty)
                                 .Replace("adv_type:", string.Empty)
                                 .Replace("api_key:", string.Empty)
                                 .Replace("show_in_first_time:", string.Empty)
                                 .Replace("show_in_second_time:", string.Empty);

            // The split is on newlines, so a comma inside a value would shift every later field by
            // one.
            string[] setValue = infoValue.Split("\n"[0]);

            SetAdsValue(setValue);
        }

        hasData = true;
    }

    /// <summary>
    /// Fields are taken by position, so a record with fewer than five fields throws
    /// IndexOutOfRangeException. Only the exact string "1" counts as true.
    /// </summary>
    private void SetAdsValue(string[] value)
    {
        AdData data = new AdData();

        data.adName = value[0];
        data.adType = value[1];
        data.adKey = value[2];
        data.showOnFirstStart = value[3] == "1" ? true : false;
        data.showOnSecondStart = value[4] == "1" ? true : false;

        adDataArray.Add(data);
    }


    /// <summary>
    /// StartUp is 1 when the key was first created and 2 after that. The first record matching the
    /// name therefore decides by showOnFirstStart on that first start and by showOnSecondStart
    /// afterwards; if no record matches, the result is false.
    /// </summary>
    public bool CheckBootUpAd(string value)
    {
        bool check = PlayerPrefs.GetInt("StartUp") == 1 ? true : false;

        if (check)
        {
            foreach (AdData ads in adDataArray)
            {
                if (value == ads.adName)
                {
                    if (ads.showOnFirstStart)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }                        
                }
            }
        }
        else
        {
            foreach (AdData ads in adDataArray)
            {
                if (value == ads.adName)
                {
                    if (ads.showOnSecondStart)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }


    /// <summary>
    /// This also returns false, with the same not-found log, whenever ads are removed.
    /// </summary>
    public bool CheckIfAdExistByString(string value)
    {
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            foreach (AdData ads in adDataArray)
            {
                if (value == ads.adName)
                {
                    return true;
                }
            }
        }

        Debug.Log(string.Format("[{0}] Ad by the name : \"{1}\" not found or doesn't exist!", this, value));
        return false;
    }

    /// <summary>
    /// An empty result means the name is unknown or ads are removed; BannerLoop treats an empty id
    /// as "no banner at this position".
    /// </summary>
    public string GetAdCodeByString(string value)
    {
        if (PlayerPrefs.GetInt("Ads-Removed") == 0)
        {
            foreach (AdData ads in adDataArray)
            {
                if (value == ads.adName)
                {
                    return ads.adKey;
                }
            }
        }

        return string.Empty;
    }

    public void Dispose()
    {
        Debug.Log("This dispose function exists becauze Pieter was to lazy to write decent code.");
    }
}
