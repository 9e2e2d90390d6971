using System;

namespace ICSharpCode.SharpZipLib.Core
{
	/// <summary>
	/// Event arguments for scanning.<br/>
	/// Passed when processing fails and when an error occurs.<br/>
	/// </summary>
	public class ScanFailureEventArgs : EventArgs
	{
		string name_;
		Exception exception_;
		/// <summary>
		/// Starts true. A handler sets it to false to stop processing after the failure.
		/// </summary>
		bool continueRunning_;
		

		/// <summary>
		/// Initialise a new instance of <see cref="ScanFailureEventArgs"></see>
		/// </summary>
		/// <param name="name">The items fully qualified name.</param>
		/// <param name="e">The exception for this event.</param>
		public ScanFailureEventArgs(string name, System.Exception e)
		{
			// Name and exception are fixed here, and only ContinueRunning can change afterwards.
			name_ = name;
			exception_ = e;
			continueRunning_ = true;
		}
		
		/// <summary>
		/// Get the effected item.
		/// </summary>
		public string Name
		{
			get
			{
				return name_;
			}
		}
		
		/// <summary>
		/// Get the exception that triggered this event.
		/// </summary>
		public System.Exception Exception
		{
			get
			{
				return exception_;
			}
		}
		
		/// <summary>
		/// Allows notifying directory processing should continue with the contents of the current item or not.<br/>
		/// Can only be used when using a thread other than the UI<br/>
		/// Defaults to <see langword="true" />
		/// </summary>
		public bool ContinueRunning
		{
			get {
				return continueRunning_;
			}
			set {
				continueRunning_ = value;
			}
		}
	}
}
