// Stand-in for Unity's web requests: real HTTP, with WEB_HOST replacing the scheme and host of every URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text;

        internal virtual void Receive(byte[] data, string url)
        {
            text = Encoding.UTF8.GetString(data);
        }
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture;

        internal override void Receive(byte[] data, string url)
        {
            base.Receive(data, url);
            var png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            // Only a PNG's width and height are read, big-endian from offsets 16 and 20, and other
            // data gives a null texture. Unity decodes the pixels, and JPEG data as well.
            texture = png ? new Texture2D(Big(data, 16), Big(data, 20)) { name = Path.GetFileName(new Uri(url).AbsolutePath) } : null;
        }

        static int Big(byte[] data, int at)
        {
            return data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
        }
    }

    public class UnityWebRequest : IDisposable
    {
        static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        string url;
        HttpContent content;
        public string error;
        public DownloadHandler downloadHandler = new DownloadHandler();

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest { url = uri, content = new FormUrlEncodedContent(form.fields) };
        }

        /// <summary>
        /// Blocks until the response arrives and returns an empty operation. In Unity, sending is
        /// asynchronous and the operation reports progress.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, Target()) { Content = content };
                var response = client.Send(request);
                var body = new MemoryStream();
                response.Content.ReadAsStream().CopyTo(body);
                downloadHandler.Receive(body.ToArray(), url);
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation();
        }

        public void Dispose()
        {
            content?.Dispose();
        }

        string Target()
        {
            var host = Environment.GetEnvironmentVariable("WEB_HOST");
            return string.IsNullOrEmpty(host) ? url : host.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            var request = UnityWebRequest.Get(uri);
            request.downloadHandler = new DownloadHandlerTexture();
            return request;
        }
    }
}
