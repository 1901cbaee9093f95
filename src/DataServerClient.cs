using System;
using System.Collections;
using System.Net.Http;
using System.Threading.Tasks;
using TelraTia.JsonUtilities;
using UnityEngine;

/// <summary>
/// Client of the game data server. A file is returned at once from the copy bundled under
/// Resources/DynamicConfigs, and a fresh one is asked of the server; the reply comes to the
/// callback on a later frame. The server address is a setting (DATA_SERVER_URL, no default):
/// without one every request reports DidError.
/// </summary>
public class DataServerClient : SingletonComponent<DataServerClient>
{
    private const string RESOURCE_FOLDER = "DynamicConfigs/";

    private static readonly HttpClient m_HttpClient = new HttpClient();

    private static string m_ServerUrl = Environment.GetEnvironmentVariable("DATA_SERVER_URL");

    public static string ServerUrl
    {
        get { return m_ServerUrl; }
        set { m_ServerUrl = value; }
    }

    public JSONFile GetJSONFileForKey(string key, Action<DataServerRequest> callback)
    {
        JSONFile jsonFile = ScriptableObject.CreateInstance<JSONFile>();
        TextAsset file = Resources.Load<TextAsset>(RESOURCE_FOLDER + key);
        if (file != null)
        {
            jsonFile.ParseFromString(file.text);
        }

        StartCoroutine(Request(key, callback));
        return jsonFile;
    }

    private IEnumerator Request(string key, Action<DataServerRequest> callback)
    {
        DataServerRequest request;
        if (string.IsNullOrEmpty(m_ServerUrl))
        {
            yield return null;
            request = new DataServerRequest(true, null);
        }
        else
        {
            Task<string> task = m_HttpClient.GetStringAsync(m_ServerUrl.TrimEnd('/') + "/" + key);
            while (!task.IsCompleted)
            {
                yield return null;
            }
            bool didError = task.Status != TaskStatus.RanToCompletion;
            request = new DataServerRequest(didError, didError ? null : task.Result);
        }

        if (callback != null)
        {
            callback(request);
        }
    }
}
