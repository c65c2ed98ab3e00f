// Stand-in for the network time server that TimeMgr asks: an HTTP server on this machine that answers
// every GET with the current time as "0=<milliseconds since 1970>".
using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public sealed class TimeServer : IDisposable
{
    private readonly HttpListener listener = new HttpListener();

    /// <summary>Serves at the address (scheme, host and port) of the url.</summary>
    public TimeServer(string url)
    {
        listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
        listener.Start();
        Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); } catch (Exception) { return; }
            byte[] body = Encoding.ASCII.GetBytes("0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    public void Dispose() { listener.Close(); }
}
