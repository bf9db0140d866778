/*
 * Stands in for the host shell: fills the parameter dictionary that TALREVIA.SetUp reads, calls
 * SetUp, then runs a WPF application whose main window hosts the screen.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using WPFExcelReport;

namespace Example
{
    /// <summary>
    /// 示例: 代替外壳创建 TALREVIA, 调用 SetUp 并显示
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WPF controls and Application.Run need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dicParamater = new Dictionary<string, object>();
            // Reads the OracleDB connection string from the config file; a missing entry throws
            // NullReferenceException here.
            dicParamater["OracleDB"] = new OracleConnection(ConfigurationManager.ConnectionStrings["OracleDB"].ConnectionString);
            dicParamater["dsParamaters"] = new DataSet();
            dicParamater["proxy"] = new IntexReptServBLClient("DYEORDER.xml");
            dicParamater["DocType"] = "";
            dicParamater["Company"] = "";
            dicParamater["ExcelFile"] = "";

            TALREVIA screen = new TALREVIA();
            screen.SetUp(dicParamater);
            new Application().Run(new Window { Title = "TALREVIA", Content = screen });
        }
    }
}
