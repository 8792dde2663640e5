using System;

namespace Drarivan.ISISXpressSdk
{
	/// <summary>
	/// Thrown when the worker library was extracted but its scanner driver dependencies could not
	/// be loaded.
	/// </summary>
	[Serializable]
	public class IsisDriverException : IsisXpressLibraryException
	{
		public IsisDriverException(string message) : base(message)
		{}
	}
}
