/// <summary>
/// Usage reporting of the updater. AppSettings creates one per run and calls nothing on it.
/// </summary>
public sealed class Telemetry
{
}
