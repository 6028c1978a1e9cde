namespace OpenNETCF.Diagnostics
{
	/// <summary>
	/// Specifies the window state that is used when a new window is created
	/// </summary>
	public enum ProcessWindowStyle
	{
		/// <summary>
		/// Instructs a window to start in the hidden state. If that window is at the top of the Z-order, 
		/// another window is given the focus.
		/// </summary>
		Hidden = 0,
		/// <summary>
		/// Instructs a window to start in the normal state. The window is displayed. CE does not support activating.
		/// </summary>
		Normal = 1, 
		/// <summary>
		/// Instructs a window to start in the minimized state. Not supported on .Net CF.
		/// </summary>
		Minimized = 2, 
		/// <summary>
		/// Instructs a window to start in the maximized state. Not supported on CE.
		/// </summary>
		Maximized = 3
	};
}
