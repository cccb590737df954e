// Stand-in for the update server that UpdateService asks. It serves one folder over HTTP on
// 127.0.0.1 and prints its address (http://127.0.0.1:PORT/) once it listens:
//     mono UpdateServer.exe FOLDER [PORT]
// GET /NAME.xml answers the manifest FOLDER/NAME.xml of the program NAME with the licence record
// this stand-in always gives: the unregistered edition (LicenseStore.LicenseEdition.SinRegistrar,
// 0), whatever the file holds. Any other GET /NAME answers the file FOLDER/NAME (the installer).
// A missing file answers 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

internal static class UpdateServer
{
    private static void Main(string[] args)
    {
        string folder = Path.GetFullPath(args[0]);
        int port = args.Length > 1 ? int.Parse(args[1]) : FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            try
            {
                byte[] body = Answer(folder, Path.GetFileName(Uri.UnescapeDataString(context.Request.Url.AbsolutePath)));
                if (body == null)
                    context.Response.StatusCode = 404;
                else
                    context.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch
            {
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }
    }

    private static byte[] Answer(string folder, string name)
    {
        string path = Path.Combine(folder, name);
        if (name.Length == 0 || !File.Exists(path))
            return null;
        if (!name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
            return File.ReadAllBytes(path);
        XmlDocument manifest = new XmlDocument();
        manifest.Load(path);
        foreach (XmlNode old in manifest.DocumentElement.SelectNodes("license"))
            manifest.DocumentElement.RemoveChild(old);
        XmlElement license = manifest.CreateElement("license");
        license.SetAttribute("Tipo", "0");
        manifest.DocumentElement.PrependChild(license);
        return Encoding.UTF8.GetBytes(manifest.OuterXml);
    }

    private static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }
}
