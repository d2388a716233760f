// Replacement for the time server that NowDateDisplay asks: an HTTP server on 127.0.0.1 that
// answers the machine's current local date-time as text Convert.ToDateTime reads. The example and
// the tests start it and point NowDateDisplay's setting at it.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class TimeServer
{
    static HttpListener listener;
    static string address;

    /// <summary>
    /// Starts the server on a free port, once; returns its address.
    /// </summary>
    public static string Start()
    {
        if (listener == null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener = new HttpListener();
            address = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(address);
            listener.Start();
            Task.Run(Serve);
        }
        return address;
    }

    static async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context = await listener.GetContextAsync();
            byte[] body = Encoding.UTF8.GetBytes(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            context.Response.ContentType = "text/plain";
            await context.Response.OutputStream.WriteAsync(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
