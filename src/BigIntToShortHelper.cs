/*
 * Turns a BigInteger into a short display string. It finds the largest scale constant the value
 * exceeds and prints the quotient with two truncated decimals plus a suffix. BigToShortString
 * checks the scales from largest to smallest and hands the first match to GetString. Values not
 * above one million come back as plain digits, and ShortType chooses an abbreviated suffix or the
 * full scale word.
 */
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// 大整数转换为字符串辅助类
    /// </summary>
    public class BigIntToShortHelper
    {
        /// <summary>
        /// Each scale is 1000 times the next smaller one. The checks in BigToShortString must stay
        /// ordered from this largest scale down, or a big value would match a smaller scale first.
        /// </summary>
        static BigInteger m_Nonillion = new BigInteger("1000000000000000000000000000000");   //1后面30个0
        static BigInteger m_Octillion = new BigInteger("1000000000000000000000000000");       //1后面27个0
        static BigInteger m_Septillion = new BigInteger("1000000000000000000000000");        //1后面24个0
        static BigInteger m_Sextillion = new BigInteger("1000000000000000000000");           //1后面21个0
        static BigInteger m_Quintillion = new BigInteger("1000000000000000000");             //1后面18个0
        static BigInteger m_Quadrillion = new BigInteger("1000000000000000");                //1后面15个0
        static BigInteger m_Trillion = new BigInteger("1000000000000");                      //1后面12个0
        static BigInteger m_Billion = new BigInteger("1000000000");                          //1后面9个0 
        static BigInteger m_Million = new BigInteger("1000000");                             //1后面6个0
        /// <summary>
        /// ShortLine selects the abbreviated suffixes and LongLine the full words.
        /// </summary>
        public enum ShortType : int
        {
            ShortLine = 0,
            LongLine = 1,
        }

        public static string BigToShortString(BigInteger num, ShortType showtype, string seq)
        {
            // Comparisons are strict, so a value exactly equal to a scale drops to the next one
            // down. For example, exactly 1000000 is returned as "1000000". Zero and negative
            // values pass every test and also come back as plain digits.
            if (num > m_Nonillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Nonillion, "Non", seq);
                else
                    return GetString(num, m_Nonillion, "Nonillion", seq);
            }
            if (num > m_Octillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Octillion, "Oct", seq);
                else
                    return GetString(num, m_Octillion, "Octillion", seq);
            }
            if (num > m_Septillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Septillion, "Sep", seq);
                else
                    return GetString(num, m_Septillion, "Septillion", seq);
            }
            if (num > m_Sextillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Sextillion, "Sex", seq);
                else
                    return GetString(num, m_Sextillion, "Sextillion", seq);
            }
            if (num > m_Quintillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Quintillion, "Quin", seq);
                else
                    return GetString(num, m_Quintillion, "Quintillion", seq);
            }
            if (num > m_Quadrillion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Quadrillion, "Qua", seq);
                else
                    return GetString(num, m_Quadrillion, "Quadrillion", seq);
            }
            if (num > m_Trillion)
            {
                // From trillion down, the short form ignores seq and joins the letter straight to
                // the number. The larger short forms and every long form put seq between the
                // number and the suffix.
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Trillion, "T", string.Empty);
                else
                    return GetString(num, m_Trillion, "Trillion", seq);
            }
            if (num > m_Billion)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Billion, "B", string.Empty);
                else
                    return GetString(num, m_Billion, "Billion", seq);
            }
            if (num > m_Million)
            {
                if (showtype == ShortType.ShortLine)
                    return GetString(num, m_Million, "M", string.Empty);
                else
                    return GetString(num, m_Million, "Million", seq);
            }

            return num.ToString();
        }
        
        /// <summary>
        /// The default seg is a newline, but every call in BigToShortString passes its own value.
        /// </summary>
        static string GetString(BigInteger num, BigInteger unit, string sympol, string seg = "\n")
        {
            // Example with unit one million and num 1234567: the quotient is 1, and the remainder
            // 234567 divided by 10000 gives 23, so ShortLine yields "1.23M". The fraction is
            // truncated, not rounded, and stays below 100, so int.Parse and D2 always give two
            // digits.
            return string.Format("{0}.{1:D2}{2}{3}",
            num / unit,
            int.Parse((num % unit / (unit / 100)).ToString()),
            seg,
            sympol);
        }
    }
}
