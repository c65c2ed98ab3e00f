// Stand-in for Unity's web requests (UnityEngine.Networking): a GET over real HTTP (System.Net.Http),
// polled through isDone as a coroutine does.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly string url;
        private Task<string> task;
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(string url) { this.url = url; }
        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        /// <summary>
        /// SendWebRequest gives back nothing here, unlike Unity, which returns an operation a
        /// coroutine can yield; poll isDone instead.
        /// </summary>
        public void SendWebRequest() { task = downloadHandler.task = client.GetStringAsync(url); }
        public bool isDone { get { return task != null && task.IsCompleted; } }
        public string error { get { return task != null && task.IsFaulted ? task.Exception.InnerException.Message : null; } }
        public void Dispose() { }
    }

    public class DownloadHandler
    {
        internal Task<string> task;
        public string text { get { return task != null && task.IsCompletedSuccessfully ? task.Result : null; } }
    }
}
