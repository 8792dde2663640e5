using System;
using System.Reflection;

namespace Drarivan.HdibMethods
{
	/// <summary>
	/// Hands the Windows device independent bitmap (HDIB) of one object to another. The source
	/// gives its HDIB through its private ToHdib(ExpectedPrivateToHdibMethods) method; the
	/// destination takes it through its FromHdib(IntPtr) method.
	/// </summary>
	internal class HdibMethods
	{
		private HdibMethods()
		{
		}

		/// <summary>
		/// What the source's private ToHdib returns. The values are the worker's.
		/// </summary>
		public enum ExpectedPrivateToHdibMethods
		{
			ReturnDuplicate = 0,
			TransferInternal = 1
		}

		/// <summary>
		/// Gives the destination the source's own HDIB.
		/// </summary>
		public static void TransferTo(Object Source, Object Destination)
		{
			Hand(Source, Destination, ExpectedPrivateToHdibMethods.TransferInternal);
		}

		/// <summary>
		/// Gives the destination a copy of the source's HDIB.
		/// </summary>
		public static void CopyTo(Object Source, Object Destination)
		{
			Hand(Source, Destination, ExpectedPrivateToHdibMethods.ReturnDuplicate);
		}

		private static void Hand(Object Source, Object Destination, ExpectedPrivateToHdibMethods method)
		{
			if (Destination == null)
			{
				throw new ArgumentNullException("Destination");
			}
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			MethodInfo toHdib = Source.GetType().GetMethod("ToHdib", flags, null,
				new Type[] { typeof(ExpectedPrivateToHdibMethods) }, null);
			MethodInfo fromHdib = Destination.GetType().GetMethod("FromHdib", flags, null,
				new Type[] { typeof(IntPtr) }, null);
			if (toHdib == null)
			{
				throw new ArgumentException("The source cannot give an HDIB.", "Source");
			}
			if (fromHdib == null)
			{
				throw new ArgumentException("The destination cannot take an HDIB.", "Destination");
			}
			try
			{
				IntPtr hdib = (IntPtr)toHdib.Invoke(Source, new object[] { method });
				fromHdib.Invoke(Destination, new object[] { hdib });
			}
			catch (TargetInvocationException e)
			{
				// The callers see the exception the source or destination threw.
				throw e.InnerException;
			}
		}
	}
}
