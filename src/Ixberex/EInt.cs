/*
 * Wraps a table int that converts implicitly to and from int by copying the value; default(EInt)
 * holds 0, and ToString gives the int's own text.
 */
namespace Ixberex
{
    /// <summary>
    /// An int field of a table row.
    /// </summary>
    public struct EInt
    {
        private int m_Value;

        public EInt(int value)
        {
            m_Value = value;
        }

        public static implicit operator EInt(int value)
        {
            return new EInt(value);
        }

        public static implicit operator int(EInt value)
        {
            return value.m_Value;
        }

        public override string ToString()
        {
            return m_Value.ToString();
        }
    }
}
