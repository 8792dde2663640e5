/*
 * Holds one integer, either any DPI given to FromDpi or a preset code from Draft (-1) through High
 * (-4). Equality and hashing use only that integer, so separately built instances with equal
 * values compare equal with == and Equals.
 */
using System;


namespace Drarivan.PrintProSdk
{
	/// <summary>
	/// Print qualities available for selection
	/// </summary>
	public class PrintQuality
	{
		public static PrintQuality FromDpi(int Dpi)
		{
			return new PrintQuality(Dpi);
		}
        
		public static PrintQuality High()
		{
			return new PrintQuality(-4);
		}
		
		public static PrintQuality Medium()
		{
			return new PrintQuality(-3);
		}
       
		public static PrintQuality Low()
		{
			return new PrintQuality(-2);
		}

		public static PrintQuality Draft()
		{
			return new PrintQuality(-1);
		}
		
		#region Internals
		private int _val;

		internal PrintQuality( int quality )
		{
			_val = quality;
		}

		internal int InternalValue
		{
			get { return _val; }
		}
		#endregion

		/// <summary>
		/// Returns the raw value, so presets give negatives; High().Dpi() is -4.
		/// </summary>
		public int Dpi()
		{
			return _val;
		}

		public static bool operator == ( PrintQuality pq1, PrintQuality pq2 )
		{
			// Null on the left is handled here, because calling Equals on it would throw; null on
			// the right goes to Equals, which returns false.
			if ( (object) pq1 == null )
				return (object) pq2 == null;

			return pq1.Equals( pq2 );
		}

		public static bool operator != ( PrintQuality pq1, PrintQuality pq2 )
		{
			return !(pq1 == pq2);
		}

		public override int GetHashCode()
		{
			return _val;
		}

        public override bool Equals(object obj) 
		{
			if ( null == obj || !( obj is PrintQuality ) )
				return false;

			return _val == ( (PrintQuality) obj )._val;
		}
	}
}
