using System;

namespace Drarivan.TwainProSdk
{
	/// <summary>
	/// Thrown when the worker library was extracted but could not be initialized.
	/// </summary>
	[Serializable]
	public sealed class InternalErrorException : ApplicationException
	{
		public InternalErrorException(string message) : base(message)
		{
		}
	}
}
