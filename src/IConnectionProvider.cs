/// <summary>
/// Hands out IConnection objects that report connection status, expose state, and close.
/// </summary>
internal interface IConnectionProvider
{
    IConnection GetConnection();
}

internal interface IConnection
{
    bool IsConnected();

    object GetState();

    void Close();
}
