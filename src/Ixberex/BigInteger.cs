using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// An arbitrarily large integer kept as a reference type, so a field can be null until it is
    /// built (GameData rebuilds its counts from the saved decimal strings on first read).
    /// </summary>
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger m_Value;

        /// <summary>
        /// Parses decimal digits with an optional sign.
        /// </summary>
        public BigInteger(string value)
        {
            m_Value = System.Numerics.BigInteger.Parse(value, CultureInfo.InvariantCulture);
        }

        public BigInteger(long value)
        {
            m_Value = value;
        }

        private BigInteger(System.Numerics.BigInteger value)
        {
            m_Value = value;
        }

        public static implicit operator BigInteger(int value)
        {
            return new BigInteger(value);
        }

        public static implicit operator BigInteger(long value)
        {
            return new BigInteger(value);
        }

        public static BigInteger operator +(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value + b.m_Value);
        }

        /// <summary>
        /// Truncates toward zero; dividing by zero throws DivideByZeroException.
        /// </summary>
        public static BigInteger operator /(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value / b.m_Value);
        }

        public static BigInteger operator %(BigInteger a, BigInteger b)
        {
            return new BigInteger(a.m_Value % b.m_Value);
        }

        public static bool operator <(BigInteger a, BigInteger b)
        {
            return a.m_Value < b.m_Value;
        }

        public static bool operator >(BigInteger a, BigInteger b)
        {
            return a.m_Value > b.m_Value;
        }

        public static bool operator <=(BigInteger a, BigInteger b)
        {
            return a.m_Value <= b.m_Value;
        }

        public static bool operator >=(BigInteger a, BigInteger b)
        {
            return a.m_Value >= b.m_Value;
        }

        /// <summary>
        /// Compares values; null equals only null, so `count == null` tests for an unset field.
        /// </summary>
        public static bool operator ==(BigInteger a, BigInteger b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return a.m_Value == b.m_Value;
        }

        public static bool operator !=(BigInteger a, BigInteger b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Decimal digits, with a leading '-' when negative.
        /// </summary>
        public override string ToString()
        {
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
