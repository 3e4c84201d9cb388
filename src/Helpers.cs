using System;
using System.IO;
using System.Net.Http;
using System.Xml.Serialization;
using UnityEngine;

public static class Helpers
{
    /// <summary>
    /// Writes an object as XML text, so it can be kept in PlayerPrefs.
    /// </summary>
    public static string SerializeObject<T>(T value)
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(T)).Serialize(writer, value);
        return writer.ToString();
    }

    public static T DeSerializeObject<T>(string text)
    {
        return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(text));
    }

    /// <summary>
    /// Colour from 0-255 channels.
    /// </summary>
    public static Color rgbColor(int r, int g, int b, int a = 255)
    {
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    /// <summary>
    /// The time from the games service's Date header. When it can't be had, a time before 1950
    /// comes back, which callers treat as no reliable time.
    /// </summary>
    public static DateTime GetNetworkTime()
    {
        try
        {
            using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) })
            using (var response = client.GetAsync(new Uri(DataManager.API_URL).GetLeftPart(UriPartial.Authority) + "/").Result)
            {
                if (response.Headers.Date.HasValue)
                    return response.Headers.Date.Value.UtcDateTime;
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
        return DateTime.MinValue;
    }
}
