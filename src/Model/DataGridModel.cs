using System;
using System.Collections.Generic;

namespace Kingdee.BOS.EncryptConfiguration.Tools.Model
{
    /// <summary>
    /// 数据格的数据
    /// </summary>
    [Serializable]
    public class DataGridModel : List<GridDataItem>
    {
    }
}
