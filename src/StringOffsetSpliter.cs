/*
 * Rearranges the ends of a string and cuts the result into iCount pieces. StringOffsetMeger.Meger
 * with the same Offset joins the pieces and restores the original string.
 */
namespace Kingdee.BOS.EncryptConfiguration.Tools
{
    /// <summary>
    /// 字符串分割
    /// </summary>
    public class StringOffsetSpliter
    {
        /// <summary>
        /// 偏移量
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// 分割最小长度
        /// </summary>
        public int SplitMinLength { get; set; }

        public StringOffsetSpliter()
        {
            this.Offset = 1;
            this.SplitMinLength = 10;
        }

        /// <summary>
        /// 分割
        /// </summary>
        /// <param name="str"></param>
        /// <param name="iCount"></param>
        /// <returns></returns>
        public string[] Split(string str,int iCount=2)
        {
            string[] datas = new string[iCount];
            if(string.IsNullOrEmpty(str))
            {
                // Empty or null input yields iCount empty strings rather than null elements.
                for (int i = 0; i < iCount; i++)
                {
                    datas[i] = string.Empty;
                }
                return datas;
            }
            int offset = this.Offset;
            int splitLength = this.SplitMinLength;

            // Pieces are SplitMinLength characters long unless the string exceeds
            // iCount×SplitMinLength. In that case they are length/iCount long. For example, 30
            // characters with iCount 2 and minimum 10 give splitLength 15.
            if (str.Length > splitLength * iCount)
            {
                splitLength = str.Length / iCount;
            }
            //处理字符串
            int len = str.Length;
            string str1 = str;



            if (str.Length > offset + offset)
            {
                // Swaps the first and last offset characters. The swap is its own inverse, so
                // Meger's identical swap restores the string.
                str1 = $"{str.Substring(len - offset, offset)}{str.Substring(offset, len - offset - offset)}{ str.Substring(0, offset)}";
            }
            else if (str.Length > offset)
            {
                // Moves the first offset characters to the end, which is the reverse of Meger's
                // middle branch.
                str1 =$"{str.Substring(offset, len - offset)}{ str.Substring(0, offset)}";
            }

            bool isRestTaken = false;
            for(int i=0;i<iCount;++i)
            {
                string str2 = string.Empty;
                // Every piece except the last is exactly splitLength long. The first piece that
                // cannot be full, or the last index, takes the whole remainder.
                if (str1.Length > (i+1) * splitLength&& i + 1 < iCount)
                {
                    str2 = str1.Substring(i*splitLength, splitLength);
                }
                else
                {
                    // Once the remainder is taken, later pieces stay empty. For example, 8
                    // characters with splitLength 10 give the whole string in piece 0 and an empty
                    // piece 1.
                    if (!isRestTaken)
                    {
                        isRestTaken = true;
                       str2= str1.Substring(i * splitLength, str1.Length - (i * splitLength));
                    }
                    
                }
               
                datas[i] = str2;
            }

            return datas;
        }
    }
}
