/*
 * Wraps one of twelve unit codes, 1 through 12, with implicit conversions to and from int and
 * System.Drawing.GraphicsUnit. Converting from int looks up a static table and rejects codes
 * outside the range. Seven units map to GraphicsUnit and back. Character, Centimeter,
 * ThousandthsOfAnInch, TenthsOfAMillimeter and HundredthsOfAMillimeter have no GraphicsUnit form
 * and throw in that direction. Equality, hashing and the int conversion all use only the wrapped
 * code.
 */
using System;
using System.Drawing;

namespace Drarivan.PrintProSdk
{
    /// <summary>
    /// Units associated with printing
    /// </summary>
    public struct PrintingUnit
    {
        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Twip = 1;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Point = 2;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Pixel = 3;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Character = 4;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Inch = 5;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Millimeter = 6;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int Centimeter = 7;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int HundredthsOfAnInch = 8;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int ThreeHundredthsOfAnInch = 9;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int ThousandthsOfAnInch = 10;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int TenthsOfAMillimeter = 11;

        /// <summary>
        /// Unit is one of ... 
        /// </summary>
        public const int HundredthsOfAMillimeter = 12;

        /// <summary>
        /// Hashes the same field Equals compares, so equal units hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        #region Internals
        /// <summary>
        /// A default struct holds 0, which matches no constant; converting it to GraphicsUnit
        /// throws.
        /// </summary>
        private readonly int _value;
        /// <summary>
        /// Entries are ordered by code, so the index is the code minus Twip. A new constant must be
        /// appended here in order, because the range check in the int conversion uses this array's
        /// length.
        /// </summary>
        private static readonly PrintingUnit[] _printingUnits = new[]
        {
            new PrintingUnit(Twip), new PrintingUnit(Point), new PrintingUnit(Pixel), new PrintingUnit(Character),
            new PrintingUnit(Inch), new PrintingUnit(Millimeter), new PrintingUnit(Centimeter), new PrintingUnit(HundredthsOfAnInch),
            new PrintingUnit(ThreeHundredthsOfAnInch), new PrintingUnit(ThousandthsOfAnInch), new PrintingUnit(TenthsOfAMillimeter),
            new PrintingUnit(HundredthsOfAMillimeter),
        };
        #endregion

        private PrintingUnit(int unitValue)
        {
            _value = unitValue;
        }

        public override bool Equals(object obj) 
        {
            // A boxed value of another type, or null, is not equal.
            return obj is PrintingUnit && _value == ((PrintingUnit) obj)._value;
        }

        public static bool operator ==(PrintingUnit a, PrintingUnit b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(PrintingUnit a, PrintingUnit b)
        {
            return !a.Equals(b);
        }

        public static implicit operator PrintingUnit(int source)
        {
            // Valid codes run from 1 to the table length of 12. Values such as 0 or 13 throw
            // InvalidCastException with the resource message formatted with the value. Trace: 3
            // passes the check, gives index 2, and returns Pixel.
            if (source < Twip || source > _printingUnits.Length)
            {
                throw new InvalidCastException(String.Format(Resources.OutOfRangeForEnumeration, source));
            }

            return _printingUnits[source - Twip];
        }

        public static implicit operator int(PrintingUnit source)
        {
            return source._value;
        }

        /// <summary>
        /// Each branch returns an int constant, which goes through the int conversion and its table
        /// lookup. Display becomes HundredthsOfAnInch and Document becomes ThreeHundredthsOfAnInch.
        /// </summary>
        public static implicit operator PrintingUnit(GraphicsUnit source)
        {
            switch (source)
            {
                case GraphicsUnit.Display:
                    return HundredthsOfAnInch;
                case GraphicsUnit.Document:
                    return ThreeHundredthsOfAnInch;
                case GraphicsUnit.Inch:
                    return Inch;
                case GraphicsUnit.Millimeter:
                    return Millimeter;
                case GraphicsUnit.Pixel:
                    return Pixel;
                case GraphicsUnit.Point:
                    return Point;
                case GraphicsUnit.World:
                    return Twip;
                default:
                    // Unlisted GraphicsUnit values become Twip instead of throwing, so this
                    // direction never fails.
                    return Twip;
            }
        }

        public static implicit operator GraphicsUnit(PrintingUnit source)
        {
            // The cast to int lets the cases match the integer constants.
            switch ((int) source)
            {
                case Twip:
                    return GraphicsUnit.World;
                case Point:
                    return GraphicsUnit.Point;
                case Pixel:
                    return GraphicsUnit.Pixel;
                case Inch:
                    return GraphicsUnit.Inch;
                case Millimeter:
                    return GraphicsUnit.Millimeter;
                case HundredthsOfAnInch:
                    return GraphicsUnit.Display;
                case ThreeHundredthsOfAnInch:
                    return GraphicsUnit.Document;
                // Reached by the five units with no GraphicsUnit form and by a default-initialized
                // struct holding 0.
                default:
                    throw new InvalidCastException("Unable to cast to the desired type. Unit type not supported.");
            }
        }
    }
}
