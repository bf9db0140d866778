/*
 * Base for report classes: holds source data, print mode and an Excel agent, and saves that
 * agent's workbook to the temp folder, showing Excel only when asked; errors are logged, not
 * thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using ReflectionStudio.Core.Events;

namespace WPFExcelReport
{
    /// <summary>
    /// 报表基类
    /// </summary>
    public class BaseReport
    {
        public ArrayList columns = new ArrayList();
        public DataSet dsSource;
        public string PrintType;
        public ExcelAgent exAgent;

        #region  构造函数
        public BaseReport()
        {
        }
        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }
        #endregion

        #region "WriteExcelReport(保存报表)"
        /// <summary>
        /// 把工作簿存入临时文件夹; OpenExcel 时显示 Excel
        /// </summary>
        ///<param name="fileType">OpenExcel: 显示</param>
        public virtual void WriteExcelReport(string fileType)
        {
            try
            {
                // Saves under the name the agent got from CreateNewSheet; an unassigned exAgent,
                // or an agent whose CreateNewSheet never ran, fails here and is logged below.
                exAgent.Save(Path.GetTempPath());
                // Exact, case-sensitive match; any other value only saves.
                if (fileType == "OpenExcel")
                {
                    ((Microsoft.Office.Interop.Excel._Application)exAgent._app).Visible = true;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        #endregion
    }
}
