/*
 * Exception that carries an integer error number alongside its message, and keeps that number
 * through serialization under the "Number" key.
 */
using System;
using System.Drawing.Imaging;
	using System.Windows.Forms;
	
namespace Drarivan.ThumbnailXpressSdk {
	[Serializable]
	public class ThumbnailXpressException : Exception {
		private int errorNumber;

		public ThumbnailXpressException() {
		}

		/// <summary>
		/// Takes both the message and the number from the ErrorInfo.
		/// </summary>
		internal ThumbnailXpressException(ErrorInfo errorInfo) : base(errorInfo.Message) {
			errorNumber = errorInfo.Number;
		}

		public ThumbnailXpressException(string message) : base(message) {
			// A message-only exception gets -1 as its number, while the parameterless and
			// inner-exception constructors leave it at 0.
			errorNumber = -1;
		}

		public ThumbnailXpressException(string message, int number) : base(message) {
			errorNumber = number;
		}

		public ThumbnailXpressException(string message, Exception innerException) : base(message, innerException) {
		}

		protected ThumbnailXpressException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
			// Reads the key that GetObjectData writes, so renaming either side breaks
			// deserialization.
			errorNumber = info.GetInt32("Number");
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			base.GetObjectData(info, context);
			info.AddValue("Number", errorNumber);
		}

		public int Number {
			get {
				return errorNumber;
			}
		}
	}
}
