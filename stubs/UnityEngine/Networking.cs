// Stand-in for UnityEngine.Networking: UnityWebRequest does the HTTP request for real, synchronously.
// When the environment variable UNITY_WEB_BASE is set (such as http://127.0.0.1:5080), every request's
// scheme and host are replaced by it and its path is kept. Not Unity's code.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly HttpMethod method;
        private readonly string url;
        private readonly WWWForm form;

        public Result result { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(HttpMethod method, string url, WWWForm form)
        {
            this.method = method;
            this.url = url;
            this.form = form;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(HttpMethod.Get, uri, null);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            return new UnityWebRequest(HttpMethod.Post, uri, formData);
        }

        /// <summary>
        /// Returns only after the response, an error or the ten-second timeout, with result,
        /// responseCode and text already set; Unity's returns at once and fills them in while the
        /// request runs.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Uri address = new Uri(url);
            string baseAddress = Environment.GetEnvironmentVariable("UNITY_WEB_BASE");
            if (!string.IsNullOrEmpty(baseAddress))
            {
                address = new Uri(new Uri(baseAddress), address.PathAndQuery);
            }
            HttpRequestMessage request = new HttpRequestMessage(method, address);
            if (form != null)
            {
                request.Content = new FormUrlEncodedContent(form.fields);
            }
            try
            {
                using HttpResponseMessage response = client.Send(request);
                responseCode = (long)response.StatusCode;
                downloadHandler.text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                result = response.IsSuccessStatusCode ? Result.Success : Result.ProtocolError;
                error = response.IsSuccessStatusCode ? null : "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
            }
            return new UnityWebRequestAsyncOperation();
        }

        /// <summary>
        /// Empty here; Unity's frees the request's native resources.
        /// </summary>
        public void Dispose()
        {
        }
    }

    // Done when SendWebRequest returns it: a coroutine that yields it resumes on the next frame.
    public class UnityWebRequestAsyncOperation
    {
    }

    public class DownloadHandler
    {
        public string text { get; internal set; } = "";
    }
}
