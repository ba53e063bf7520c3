// Stand-in for Unity's networking (WWW, WWWForm, UnityEngine.Networking): real HTTP through .NET's
// HttpClient, and file:// for WWW. A failed connection is a network error, not a throw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
    }

    /// <summary>Keeps a coroutine waiting until its download is done.</summary>
    public class WWW : CustomYieldInstruction
    {
        internal static readonly HttpClient client = new HttpClient();
        readonly Task<byte[]> download;

        public WWW(string url)
        {
            Uri uri = new Uri(url);
            download = uri.IsFile ? Task.Run(() => File.ReadAllBytes(uri.LocalPath)) : client.GetByteArrayAsync(uri);
        }

        public override bool keepWaiting => !download.IsCompleted;

        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];

        public string error => download.IsFaulted ? download.Exception.InnerException.Message : null;

        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Width and height come from the PNG header; anything else gives 8x8, as the engine's
        /// placeholder for data it cannot read.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] b = bytes;
                bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
                return png ? new Texture2D(System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(16)), System.Buffers.Binary.BinaryPrimitives.ReadInt32BigEndian(b.AsSpan(20))) : new Texture2D(8, 8);
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
        internal string contentType;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        internal byte[] data = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public interface IMultipartFormSection
    {
        string sectionName { get; }
        byte[] sectionData { get; }
        string fileName { get; }
    }

    public class MultipartFormDataSection : IMultipartFormSection
    {
        public MultipartFormDataSection(string data) { sectionData = Encoding.UTF8.GetBytes(data); }
        public string sectionName => null;
        public byte[] sectionData { get; }
        public string fileName => null;
    }

    public class MultipartFormFileSection : IMultipartFormSection
    {
        public MultipartFormFileSection(string data, string fileName) { sectionData = Encoding.UTF8.GetBytes(data); this.fileName = fileName; }
        public string sectionName => "file";
        public byte[] sectionData { get; }
        public string fileName { get; }
    }

    public class UnityWebRequest
    {
        readonly string url;
        readonly string method;
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, "DELETE");

        public static UnityWebRequest Put(string uri, byte[] bodyData) => new UnityWebRequest(uri, "PUT") { uploadHandler = new UploadHandlerRaw(bodyData), downloadHandler = new DownloadHandlerBuffer() };

        public static UnityWebRequest Post(string uri, WWWForm form) => Post(uri, new FormUrlEncodedContent(form.fields));

        public static UnityWebRequest Post(string uri, List<IMultipartFormSection> multipartFormSections)
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (IMultipartFormSection section in multipartFormSections)
            {
                ByteArrayContent part = new ByteArrayContent(section.sectionData);
                part.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data") { Name = section.sectionName, FileName = section.fileName };
                content.Add(part);
            }
            return Post(uri, content);
        }

        static UnityWebRequest Post(string uri, HttpContent content)
        {
            UploadHandler upload = new UploadHandlerRaw(content.ReadAsByteArrayAsync().Result) { contentType = content.Headers.ContentType.ToString() };
            return new UnityWebRequest(uri, "POST") { uploadHandler = upload, downloadHandler = new DownloadHandlerBuffer() };
        }

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>Sends at once and waits for the answer, so the operation is done when it returns.</summary>
        public AsyncOperation SendWebRequest()
        {
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
                string type = headers.GetValueOrDefault("Content-Type", uploadHandler.contentType);
                if (type != null) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
            }
            try
            {
                using HttpResponseMessage response = WWW.client.Send(request);
                byte[] body = response.Content.ReadAsByteArrayAsync().Result;
                if (downloadHandler != null) downloadHandler.data = body;
                // A bad status sets only error and leaves isNetworkError false; Unity also sets
                // isHttpError in this case, which this stub lacks.
                if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (HttpRequestException e)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new AsyncOperation { isDone = true };
        }
    }
}
