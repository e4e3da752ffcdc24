using System.Text;

namespace JalvaTor.Framework.util.util
{
    public static class NumberConverter
    {
        /// <summary>
        /// 33 digits: 0-9 and the Latin capitals without I, O and Q, which read like 1, 0 and O.
        /// </summary>
        private const string Digits = "0123456789ABCDEFGHJKLMNPRSTUVWXYZ";

        /// <summary>
        /// Digits of a non-negative number in base 33.
        /// </summary>
        public static string toBase33(long value)
        {
            StringBuilder sb = new StringBuilder();
            do
            {
                sb.Insert(0, Digits[(int)(value % 33)]);
                value /= 33;
            }
            while (value > 0);
            return sb.ToString();
        }
    }
}
