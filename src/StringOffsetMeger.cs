/*
 * Joins strings and then rearranges the ends of the result by Offset characters. This undoes the
 * rearrangement done by StringOffsetSpliter.Split when both use the same Offset.
 */
using System.Linq;
using System.Text;

namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    public class StringOffsetMeger
    {
        /// <summary>
        /// 偏移量
        /// </summary>
        public int Offset { get; set; }

        public StringOffsetMeger()
        {
            this.Offset = 1;
        }

        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="strArrary"></param>
        /// <returns></returns>
        public string Meger(params string[] strArrary)
        {
            if (strArrary == null||strArrary.Length==0)
            {
                return string.Empty;
            }
            StringBuilder builder = new StringBuilder();
            foreach (string item in strArrary)
            {
                // StringBuilder.Append adds nothing for a null element.
                builder.Append(item);
            }
            string str= builder.ToString();
            if (str.Length > Offset + Offset)
            {
                // When the string is longer than 2×Offset, the first and last Offset characters
                // swap places. With Offset 1, "abcde" becomes "e" + "bcd" + "a" = "ebcda".
                str = str.Substring(str.Length - Offset, Offset) + str.Substring(Offset, str.Length - Offset - Offset) + str.Substring(0, Offset);
            }
            else if (str.Length > Offset)
            {
                // When the length is above Offset but at most 2×Offset, the last Offset characters
                // move to the front. With Offset 3, "abcde" becomes "cde" + "ab". Shorter strings
                // are returned unchanged.
                str = str.Substring(str.Length - Offset, Offset) + str.Substring(0, str.Length - Offset);
            }
            return str;
        }

    }
}
