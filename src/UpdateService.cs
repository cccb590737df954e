using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

/// <summary>
/// Client of the update server. The server address is read from the second settings file
/// (AppSettings.LegacySettings, section Update, key Address). GetUpdateData fetches the manifest
/// of the program named by the query, <c>address + query + ".xml"</c>:
/// <code>
/// &lt;updates installer="file name"&gt;
///   &lt;license Tipo="edition number"/&gt;
///   &lt;update Tipo="..." Nombre="..." Subtitulo="..." Version="..."/&gt;
/// &lt;/updates&gt;
/// </code>
/// DownloadUpdate fetches the installer named there into the work folder that AppSettings deletes
/// at close, and starts it. Each result is handed to the form's OnUpdateResponse or
/// OnDialogResponse once, on the form's UI thread; nothing is raised after Cancel.
/// </summary>
public sealed class UpdateService : IDisposable
{
    private readonly AppSettings owner;
    private readonly string query;
    private WebClient client;
    private Uri address;
    private List<UpdateResponseData> updates = new List<UpdateResponseData>();
    private string installer = string.Empty;
    private bool cancelled;

    public UpdateService(AppSettings owner, string query)
    {
        this.owner = owner;
        this.query = query;
        LicenseInfo = new UpdateResponseData();
    }

    /// <summary>
    /// The licence record of the last answer; Tipo is the LicenseStore.LicenseEdition number.
    /// </summary>
    public UpdateResponseData LicenseInfo { get; private set; }

    public void GetUpdateData()
    {
        try
        {
            string setting = AppSettings.LegacySettings.Read("Update", "Address");
            address = new Uri(setting.EndsWith("/") ? setting : setting + "/");
            client = new WebClient();
            client.DownloadDataCompleted += OnManifest;
            client.DownloadDataAsync(new Uri(address, Uri.EscapeDataString(query) + ".xml"));
        }
        catch
        {
            Raise(owner.OnUpdateResponse, null);
        }
    }

    private void OnManifest(object sender, DownloadDataCompletedEventArgs e)
    {
        if (e.Cancelled || cancelled)
            return;
        List<UpdateResponseData> list = null;
        try
        {
            if (e.Error == null)
                list = ReadManifest(e.Result);
        }
        catch
        {
        }
        Raise(owner.OnUpdateResponse, list);
    }

    private List<UpdateResponseData> ReadManifest(byte[] data)
    {
        XmlDocument doc = new XmlDocument();
        using (MemoryStream stream = new MemoryStream(data))
            doc.Load(stream);
        XmlElement root = doc.DocumentElement;
        installer = root.GetAttribute("installer");
        XmlElement license = root["license"];
        LicenseInfo = new UpdateResponseData { Tipo = license == null ? null : license.GetAttribute("Tipo") };
        updates = new List<UpdateResponseData>();
        foreach (XmlElement node in root.GetElementsByTagName("update"))
        {
            updates.Add(new UpdateResponseData
            {
                Tipo = node.GetAttribute("Tipo"),
                Nombre = node.GetAttribute("Nombre"),
                Subtitulo = node.GetAttribute("Subtitulo"),
                Version = node.GetAttribute("Version")
            });
        }
        return updates;
    }

    public void DownloadUpdate()
    {
        try
        {
            string folder = Application.StartupPath + ResourceStrings.Get(-2132071303);
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileName(installer));
            Dispose();
            client = new WebClient();
            client.DownloadFileCompleted += (s, e) => OnInstaller(e, target);
            client.DownloadFileAsync(new Uri(address, installer), target);
        }
        catch
        {
            Raise(owner.OnDialogResponse, null);
        }
    }

    private void OnInstaller(AsyncCompletedEventArgs e, string target)
    {
        if (e.Cancelled || cancelled)
            return;
        List<UpdateResponseData> result = null;
        try
        {
            if (e.Error == null)
            {
                Process.Start(new ProcessStartInfo(target) { WorkingDirectory = Application.StartupPath });
                result = updates;
            }
        }
        catch
        {
        }
        Raise(owner.OnDialogResponse, result);
    }

    /// <summary>
    /// A null list is an error answer: the metadata then stays Error and the list is empty.
    /// </summary>
    private void Raise(Action<object, UpdateResponseArgs> callback, List<UpdateResponseData> list)
    {
        if (cancelled)
            return;
        UpdateResponseArgs args = new UpdateResponseArgs();
        args.SetUpdateResponses(list ?? new List<UpdateResponseData>());
        args.SetMetadata(list == null ? UpdateResponseArgs.UpdateMetadata.Error : UpdateResponseArgs.UpdateMetadata.Success);
        try
        {
            owner.BeginInvoke((MethodInvoker)delegate { callback(this, args); });
        }
        catch (InvalidOperationException)
        {
        }
    }

    /// <summary>
    /// Stops a running request without waiting for it; its answer is dropped.
    /// </summary>
    public void Cancel()
    {
        cancelled = true;
        if (client != null)
            client.CancelAsync();
    }

    public void Dispose()
    {
        if (client != null)
            client.Dispose();
        client = null;
    }
}

/// <summary>
/// One entry of the server's answer: an update (Tipo, Nombre, Subtitulo, Version) or the licence
/// record (Tipo only).
/// </summary>
public sealed class UpdateResponseData
{
    public string Tipo;
    public string Nombre;
    public string Subtitulo;
    public string Version;
}

public sealed partial class UpdateResponseArgs
{
    /// <summary>
    /// Error is the default, so an answer whose outcome was never set reads as a failure.
    /// </summary>
    public enum UpdateMetadata
    {
        Error = 0,
        Success = 1
    }
}
