// 替身: 报表服务的客户端。真正的服务在 ERP 的 Oracle 数据库上执行 SQL; 此处没有服务也没有数据库,
// 替身不执行 SQL: 它打印收到的每条语句, 并以一个代表数据库内容的 DataSet XML 文件中的表作答。
using System;
using System.Data;

namespace WPFExcelReport
{
    /// <summary>
    /// 报表服务客户端
    /// </summary>
    public class IntexReptServBLClient
    {
        private string strDataFile;

        /// <summary>
        /// 指向代表数据库内容的 DataSet XML 文件
        /// </summary>
        public IntexReptServBLClient(string strDataFile)
        {
            this.strDataFile = strDataFile;
        }

        /// <summary>
        /// 发送 SQL, 返回数据文件中的表
        /// </summary>
        public DataSet Query(string strSQL)
        {
            Console.WriteLine(strSQL);
            DataSet ds = new DataSet();
            ds.ReadXml(strDataFile);
            return ds;
        }
    }
}
