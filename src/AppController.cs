using System;

/// <summary>
/// The base window's names for the per-program start-up registration and for bringing a window to
/// the front; both are WindowHandleHelper's.
/// </summary>
public static class AppController
{
	public static void SetupLog(string _exeName)
	{
		WindowHandleHelper.RegisterInstance(_exeName);
	}

	public static void SetForegroundWindow(IntPtr _handle)
	{
		WindowHandleHelper.ForceForeground(_handle);
	}
}
