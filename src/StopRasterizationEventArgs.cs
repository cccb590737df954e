/*
 * Event data holding one boolean that a handler sets with SetFlag and the sender reads with
 * GetFlag; it starts false.
 */
using System;

public sealed class StopRasterizationEventArgs : EventArgs
{
	bool _stopRasterization;

	#region .Ctor
		public StopRasterizationEventArgs() : base()
		{
		}
	#endregion

	#region Public Methods
		public bool GetFlag()
		{
			return _stopRasterization;
		}
		public void SetFlag(bool value)
		{
			_stopRasterization = value;
		}
	#endregion
}
