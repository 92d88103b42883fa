/*
 * Finds the first Name that appears more than once in a list of grid items and returns the pair
 * (found, name).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Model
{
    /// <summary>
    /// 数据模型帮助类
    /// </summary>
    public class GridDataItemUtils
    {

        /// <summary>
        /// 是否重复
        /// </summary>
        /// <param name="dataItems"></param>
        /// <returns></returns>
        public static Tuple<bool,string> IsRepeated(List<GridDataItem> dataItems)
        {
            // A null list counts as having no duplicates.
            if(dataItems==null)
            {
                return new Tuple<bool, string>(false, string.Empty) ;
            }
            bool isRepeated = false;
            string checkStr = string.Empty;

            int iCount = dataItems.Count();
         
            for (int i=0;i< iCount; i++)
            {
                GridDataItem item1 = dataItems[i];
                // Each item is compared with every later item, so n items take about n²/2
                // comparisons. For example, names A, B, A match at i=0, j=2 and return (true,
                // "A").
                for (int j= i+1; j< iCount; j++)
                {
                    GridDataItem item2= dataItems[j];
                    // string.Equals is an ordinal, case-sensitive comparison, and two null names
                    // count as equal.
                    if (string.Equals(item1.Name, item2.Name))
                    {
                        checkStr = item1.Name;
                        isRepeated = true;
                        break;
                    }
                }
                // Ends the outer loop as well, so only the first duplicate found is reported.
                if (isRepeated)
                {
                    break;
                }
            }
            return new Tuple<bool, string>( isRepeated, checkStr);
        }
    }
}
