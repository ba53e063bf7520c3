/*
 * Wraps UnityWebRequest in coroutines for GET, POST (form, JSON, multipart), PUT (raw JSON or a
 * serialised object) and DELETE calls. Each of these methods sends one request, waits for it to
 * finish and only logs the network error or the response text, handing nothing back to the caller.
 * GetData differs: it stores the fetched text in the static responseData, which holds the last
 * fetched body and is shared by every caller. Callers must run these as coroutines, through
 * StartCoroutine or by stepping the enumerator, for any request to be sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.Text;
using Newtonsoft.Json;

public class FirebaseDatabeseProcess  {

    public static string responseData;
    public IEnumerator GetRequest(string uri)
    {
        UnityWebRequest uwr = UnityWebRequest.Get(uri);
        yield return uwr.SendWebRequest();

        // isNetworkError covers only transport failures; an HTTP error status such as 404 still
        // takes the else branch and logs the response body.
        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    /// <summary>
    /// Posts the given form.
    /// </summary>
    public IEnumerator PostRequest(string url, WWWForm form)
    {
        UnityWebRequest uwr = UnityWebRequest.Post(url, form);
        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    public IEnumerator PostRequest(string url, string json)
    {
        UnityWebRequest uwr = new UnityWebRequest(url, "POST");
        byte[] jsonToSend = new UTF8Encoding().GetBytes(json);
        uwr.uploadHandler = new UploadHandlerRaw(jsonToSend);
        // A request built with this constructor has no download handler, so one is attached to be
        // able to read the response text.
        uwr.downloadHandler = new DownloadHandlerBuffer();
        uwr.SetRequestHeader("Content-Type", "application/json");

        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    public IEnumerator PostRequestMultipart(string url)
    {
        List<IMultipartFormSection> formData = new List<IMultipartFormSection>();
        formData.Add(new MultipartFormDataSection("field1=foo&field2=bar"));
        formData.Add(new MultipartFormFileSection("my file data", "myfile.txt"));

        UnityWebRequest uwr = UnityWebRequest.Post(url, formData);
        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    public IEnumerator PutRequest(string url, string json)
    {
        byte[] jsonToSend = new UTF8Encoding().GetBytes(json);
        UnityWebRequest uwr = UnityWebRequest.Put(url, jsonToSend);
        uwr.uploadHandler = new UploadHandlerRaw(jsonToSend);
        uwr.downloadHandler = new DownloadHandlerBuffer();
        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    public IEnumerator PutRequestWithModel(string url, object model)
    {
        // Json.NET serialises the model, so its public properties and fields become the JSON body.
        byte[] jsonToSend = new UTF8Encoding().GetBytes(JsonConvert.SerializeObject(model));
        UnityWebRequest uwr = UnityWebRequest.Put(url, jsonToSend);
        uwr.uploadHandler = new UploadHandlerRaw(jsonToSend);
        uwr.downloadHandler = new DownloadHandlerBuffer();
        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Received: " + uwr.downloadHandler.text);
        }
    }

    public IEnumerator DeleteRequest(string url)
    {
        // UnityWebRequest.Delete attaches no download handler, so success logs a fixed message
        // instead of a body.
        UnityWebRequest uwr = UnityWebRequest.Delete(url);
        yield return uwr.SendWebRequest();

        if (uwr.isNetworkError)
        {
            Debug.Log("Error While Sending: " + uwr.error);
        }
        else
        {
            Debug.Log("Deleted");
        }
    }


    public IEnumerator GetData(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // responseData is set only once the download finishes, and each call overwrites it, so
        // read it after the coroutine completes.
        responseData = www.text;
    }
}
