using System;

namespace Drarivan.Loader.Net
{
	/// <summary>
	/// Worker Loader specific exception
	/// </summary>
	[Serializable]
		internal class WorkerLoaderException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the WorkerLoaderException class 
		/// with a default message
		/// </summary>
		public WorkerLoaderException() : base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the WorkerLoaderException class 
		/// with the specified message
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		public WorkerLoaderException(string message) : base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the WorkerLoaderException class using 
		/// the supplied inner exception and message text.
		/// </summary>
		/// <param name="message">The message describing the exception.</param>
		/// <param name="innerException">A reference to an inner exception.</param>
		public WorkerLoaderException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
