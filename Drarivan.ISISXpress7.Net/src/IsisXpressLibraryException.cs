/*
 * Exception that can carry an integer error number along with the usual message and inner
 * exception. Only the two constructors taking errorNumber set it, so Number reads zero, the
 * field's default, for every other construction path.
 */
#region XPN 3333 IsisXpressLibraryException

using System;
using System.Runtime.Serialization;

namespace Drarivan.ISISXpressSdk
{
	/// <summary>
	/// Summary description for IsisXpressLibraryException.
	/// </summary>
	[Serializable]
	public class IsisXpressLibraryException : ApplicationException
	{
		private int lclerrorNumber;

		public IsisXpressLibraryException()
		{}

		public IsisXpressLibraryException(int errorNumber)
		{
			lclerrorNumber = errorNumber;
		}

		public IsisXpressLibraryException(string message) : base(message)
		{}

		public IsisXpressLibraryException(int errorNumber, string message) : base(message)
		{
			lclerrorNumber = errorNumber;
		}

		public IsisXpressLibraryException(string message, Exception innerException)
			: base(message, innerException)
		{}

		protected IsisXpressLibraryException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}

		public int Number
		{
			get { return (lclerrorNumber); }
		}
	}
}
#endregion
