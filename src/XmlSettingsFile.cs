/*
 * Keeps one XML settings file loaded in an XmlDocument and reads, changes, adds or deletes
 * elements addressed by an XPath parent path plus an element name. After each change it saves the
 * whole document back to the same path. SaveValue chooses the write route: it creates the file
 * when absent, overwrites the element's text if the element exists, or adds it under the first
 * matching parent. When the parent is missing, it builds the missing chain below the root with
 * BuildFragment. Most methods report failure as false or null instead of throwing, but
 * SetNodeValue lets save errors through.
 */
using System;
using System.Text;
using System.Xml;

#region XmlSettingsFile
/// <summary>
/// XML Ayar Dosyası Okuma / Yazma Sınıfı
/// </summary>
public sealed class XmlSettingsFile : IDisposable
{
    private string _FilePath;
    private XmlDocument _Document;

    public XmlSettingsFile(string FilePath)
    {
        _FilePath = FilePath;
        _Document = new XmlDocument();
        // With no resolver set, Load does not fetch external DTDs or entities named in the file.
        _Document.XmlResolver = null;
        // A missing or unreadable file leaves an empty document, so reads return null or false
        // until SaveValue creates the file.
        try
        {
            _Document.Load(_FilePath);
        }
        catch (Exception _exc)
        {

        }
    }
    /// <summary>
    /// Düğüm var mı?
    /// </summary>
    public bool NodeExists(string XPath)
    {
        bool _Result = false;
        try
        {
            if (_Document.SelectSingleNode(XPath) != null)
            {
                _Result = true;
            }
        }
        catch (Exception _exc)
        {

        }
        return _Result;
    }
    /// <summary>
    /// Var olan düğümün değerini değiştirir ve dosyayı kaydeder
    /// </summary>
    public bool SetNodeValue(string ParentPath, string Name, string Value)
    {
        bool _Result = false;
        XmlNode _Node = _Document.SelectSingleNode(ParentPath + "/" + Name);
        if (_Node != null)
        {
            // InnerText stores Value as text, so "<" and "&" are escaped in the file.
            _Node.InnerText = Value;
            _Result = true;
        }
        // The document is saved even when no element matched and the result is false. This call is
        // not inside a try, so a save error reaches the caller.
        _Document.Save(_FilePath);
        return _Result;
    }
    /// <summary>
    /// Düğümün değerini okur
    /// </summary>
    public string GetNodeValue(string ParentPath, string Name)
    {
        string _Value = null;
        try
        {
            XmlNode _Node = _Document.SelectSingleNode(ParentPath + "/" + Name);
            if (_Node != null)
            {
                _Value = _Node.InnerText;
            }
        }
        catch (Exception _exc)
        {

        }
        return _Value;
    }
    /// <summary>
    /// Düğümü siler ve dosyayı kaydeder
    /// </summary>
    public bool DeleteNode(string ParentPath, string Name)
    {
        bool _Result = false;
        try
        {
            // When nothing matches, SelectSingleNode returns null and the call on it throws, so
            // the result stays false and nothing is saved.
            _Document.CreateNavigator().SelectSingleNode(ParentPath + "/" + Name).DeleteSelf();
            _Document.Save(_FilePath);
            _Result = true;
        }
        catch (Exception _exc)
        {

        }
        return _Result;
    }
    /// <summary>
    /// Değeri kaydeder; dosya veya düğüm yoksa oluşturur
    /// </summary>
    public bool SaveValue(string ParentPath, string Name, string Value)
    {
        bool _Result = false;
        // After a new file is created it is reloaded, and control still falls through to the
        // checks below, so the value just written is set a second time and saved again.
        if (!FilePathResolver.FileExists(_FilePath))
        {
            _Result = CreateFile(ParentPath, Name, Value);
            if (_Result)
            {
                _Document.Load(_FilePath);
            }
        }
        if (NodeExists(ParentPath))
        {
            _Result = SetNodeValue(ParentPath, Name, Value);
            // A false result here means the parent exists but the named child does not, so the
            // child is added under the first matching parent.
            if (!_Result)
            {
                _Result = AppendElement(ParentPath, Name, Value);
            }
        }
        else
        {
            _Result = AppendFragment(ParentPath, Name, Value);
        }
        return _Result;
    }
    private bool CreateFile(string ParentPath, string Name, string Value)
    {
        bool _Result = false;
        try
        {
            XmlWriterSettings _Settings = new XmlWriterSettings();
            _Settings.Indent = true;
            _Settings.Encoding = Encoding.UTF8;
            XmlWriter _Writer = XmlWriter.Create(_FilePath, _Settings);
            _Writer.WriteStartDocument();
            _Writer.WriteComment("Settings");
            // Each path segment becomes a nested element, root first: ParentPath /Settings/Window
            // with Name Width writes Settings, Window and Width. WriteFullEndElement then closes
            // Width, and WriteEndDocument closes the rest.
            foreach (string _Element in (ParentPath.Trim(new char[] { '/' }) + "/" + Name).Split(new char[] { '/' }))
            {
                _Writer.WriteStartElement(_Element);
            }
            // WriteString escapes the value, as the InnerText used by SetNodeValue does.
            _Writer.WriteString(Value);
            _Writer.WriteFullEndElement();
            _Writer.WriteEndDocument();
            _Writer.Close();
            _Result = true;
        }
        catch (Exception _exc)
        {

        }
        return _Result;
    }
    /// <summary>
    /// Wraps the escaped value in Name and then in every ParentPath segment except the first, which
    /// is taken to be the root element the fragment is appended to. For /Settings/Window/Size with
    /// Width=800, it starts with &lt;Width&gt;800&lt;/Width&gt; and _Current = Window/Size, wraps
    /// in Size, cuts _Current to Window and wraps in Window, giving
    /// &lt;Window&gt;&lt;Size&gt;&lt;Width&gt;800&lt;/Width&gt;&lt;/Size&gt;&lt;/Window&gt;. A
    /// one-segment ParentPath yields just the element.
    /// </summary>
    private string BuildFragment(string ParentPath, string Name, string Value)
    {
        string _Xml = "<" + Name + ">" + System.Security.SecurityElement.Escape(Value) + "</" + Name + ">";
        string _Trimmed = ParentPath.Trim(new char[] { '/' });
        int _Index = _Trimmed.IndexOf("/");
        if (_Index >= 1)
        {
            string _Current = _Trimmed.Remove(0, _Index + 1);
            while (true)
            {
                _Index = _Current.LastIndexOf("/");
                if (_Index < 1)
                {
                    _Xml = "<" + _Current + ">" + _Xml + "</" + _Current + ">";
                    break;
                }
                string _Last = _Current.Remove(0, _Index + 1);
                string _Tail = _Current.Remove(0, _Index);
                _Xml = "<" + _Last + ">" + _Xml + "</" + _Last + ">";
                _Current = _Current.Remove(_Current.Length - _Tail.Length);
            }
        }
        return _Xml;
    }
    private bool AppendFragment(string ParentPath, string Name, string Value)
    {
        bool _Result = false;
        try
        {
            string _Xml = BuildFragment(ParentPath, Name, Value);
            XmlDocumentFragment _Fragment = _Document.CreateDocumentFragment();
            _Fragment.InnerXml = _Xml;
            // The fragment always goes under the document root, and every level below the root is
            // created anew whether or not some of those levels already exist.
            _Document.DocumentElement.AppendChild(_Fragment);
            _Document.Save(_FilePath);
            _Result = true;
        }
        catch (Exception _exc)
        {

        }
        return _Result;
    }
    private bool AppendElement(string ParentPath, string Name, string Value)
    {
        bool _Result = false;
        try
        {
            // Adds the child, with Value as its text, under the first node that ParentPath
            // selects.
            _Document.CreateNavigator().SelectSingleNode(ParentPath).AppendChildElement(null, Name, null, Value);
            _Document.Save(_FilePath);
            _Result = true;
        }
        catch (Exception _exc)
        {

        }
        return _Result;
    }
    public void Dispose()
    {
        ReleaseResources(true);
        GC.SuppressFinalize(this);
    }
    protected void ReleaseResources(bool Disposing)
    {
        if (Disposing)
        {
            // Dropping these references is the only cleanup, so later calls find _Document null.
            _Document = null;
            _FilePath = null;
        }
    }
}
#endregion
