[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class AppIcon
{
    private static global::System.Resources.ResourceManager _resmgr;
    private static global::System.Globalization.CultureInfo _resourceCulture;

    internal AppIcon()
    {
    }

    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(_resmgr, null))
        {
            global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("AMalClean.Resources.Resources", typeof(AppIcon).Assembly);
            _resmgr = temp;
        }
        return _resmgr;
    }

    internal static global::System.Globalization.CultureInfo GetResourceCulture()
    {
        return _resourceCulture;
    }

    internal static void SetResourceCulture(global::System.Globalization.CultureInfo value)
    {
        _resourceCulture = value;
    }

    internal static global::System.Drawing.Icon GetIcon()
    {
        object obj = GetResourceManager().GetObject("AppIcon", _resourceCulture);
        return ((global::System.Drawing.Icon)(obj));
    }
}
