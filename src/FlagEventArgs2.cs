using System;

/// <summary>
/// Carries one boolean flag, false until SetFlag sets it.
/// </summary>
public sealed class FlagEventArgs2 : EventArgs
{
	bool _stopRasterization;

	#region .Ctor
		public FlagEventArgs2() : base()
		{
		}
	#endregion

	#region Public Methods
		public bool GetFlag()
		{
			return _stopRasterization;
		}
		public void SetFlag(bool s)
		{
			_stopRasterization = s;
		}
	#endregion
}
