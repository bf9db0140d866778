// 替身: 报表程序外壳的数据库工具。本画面只构造它。
using System.Data.OracleClient;
using WPFExcelReport;

namespace INTEX.DataBase.Tools
{
    /// <summary>
    /// 数据库工具
    /// </summary>
    public class INTEXDBC
    {
        public INTEXDBC(OracleConnection OracleDB, IntexReptServBLClient proxy)
        {
        }
    }
}
