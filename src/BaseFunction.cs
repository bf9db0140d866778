/*
 * Shares an Oracle connection, a report service client and an Excel agent with subclasses, and
 * adds helpers: Connect2Proxy runs SQL through the service, Right takes a string's tail, and
 * GetDate formats a picked date.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Controls;

namespace WPFExcelReport
{
    /// <summary>
    /// 数据访问基类
    /// </summary>
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();
        public ExcelAgent exAgent;

        #region  构造函数
        public BaseFunction()
        {
        }
        /// <summary>
        /// Ignores the dictionary and only creates the Excel agent; OracleDB and proxy stay null
        /// until a caller assigns them.
        /// </summary>
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }
        #endregion

        #region "Connect2Proxy(通过报表服务查询)"
        /// <summary>
        /// 把命令的 SQL 交给报表服务, 返回其结果
        /// </summary>
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            // Only CommandText is sent, so any command parameters are not applied.
            return proxy.Query(orlCommand.CommandText);
        }
        #endregion

        #region "Right(右取字符)"
        /// <summary>
        /// 取字符串最后 length 个字符
        /// </summary>
        public string Right(string str, int length)
        {
            // Example: Right("000000123", 6) gives "000123"; a string no longer than length comes
            // back whole.
            return str.Length <= length ? str : str.Substring(str.Length - length);
        }
        #endregion

        #region "GetDate(取日期)"
        /// <summary>
        /// 取 DatePicker 所选日期, 格式 yyyyMMdd; 未选时为 ""
        /// </summary>
        public string GetDate(object sender)
        {
            DateTime? date = ((DatePicker)sender).SelectedDate;
            return date.HasValue ? date.Value.ToString("yyyyMMdd") : "";
        }
        #endregion
    }
}
