/*
 * Wraps a table float that converts implicitly to and from float, so callers use it as a plain
 * number.
 */
using System.Globalization;

namespace Ixberex
{
    /// <summary>
    /// A float field of a table row.
    /// </summary>
    public struct EFloat
    {
        private float m_Value;

        public EFloat(float value)
        {
            m_Value = value;
        }

        public static implicit operator EFloat(float value)
        {
            return new EFloat(value);
        }

        public static implicit operator float(EFloat value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            // Invariant culture, so 1.5 prints as "1.5" even where the current culture uses a
            // decimal comma.
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
