/*
 * xUnit tests for the TALREVIA query and print-preview paths. Query tests give the data class a
 * service client backed by a temporary DataSet XML file and read the SQL it prints from
 * Console.Out. Print tests copy the template to its fixed path, write through a report, and read
 * the .xls back from the temp folder. Logged captures standard error, where Tracer writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WPFExcelReport;
using Xunit;

public class TALREVIATests
{
    /// <summary>
    /// PrintPreview copies the bundled template here before each print test.
    /// </summary>
    const string Template = "C:\\intex.w\\Report\\GALMETRA\\GALMETRAStandard.xls";

    /// <summary>
    /// 查询: 同 btnQuery_Click 填 dwUI, 经 BuildTALREVIAData 得 DYEORDER 表, REMARK 与 BEM 还原为中文
    /// </summary>
    [Fact]
    public void QueryGivesDyeOrdersWithChineseText()
    {
        DataSet db = new DataSet();
        DataTable dt = db.Tables.Add("ANSWER");
        dt.Columns.Add("CO");
        dt.Columns.Add("REMARK");
        dt.Columns.Add("BEM");
        // Text is stored in its AsStored form; the test expects the query to return the original
        // Chinese.
        dt.Rows.Add("CO1", AsStored("海军蓝"), AsStored("加急"));
        dt.Rows.Add("CO2", AsStored("大红"), AsStored("已完成"));
        string strFile = Path.GetTempFileName();
        // WriteSchema keeps the table layout so the stub's ReadXml rebuilds ANSWER with its
        // columns.
        db.WriteXml(strFile, XmlWriteMode.WriteSchema);
        TALREVIAData data = new TALREVIAData { OracleDB = new OracleConnection(), proxy = new IntexReptServBLClient(strFile) };

        TextWriter stdout = Console.Out;
        StringWriter sql = new StringWriter();
        Console.SetOut(sql);
        DataSet ds = data.BuildTALREVIAData(UIRow(data));
        Console.SetOut(stdout);

        // The order number is UIRow's Right("000000" + "123", 6), which gives "000123".
        Assert.Contains("A.ABPAUFLFD = '000123'", sql.ToString());
        DataTable result = ds.Tables["DYEORDER"];
        Assert.Equal(new[] { "海军蓝", "大红" }, result.Rows.Cast<DataRow>().Select(dr => dr["REMARK"]));
        Assert.Equal(new[] { "加急", "已完成" }, result.Rows.Cast<DataRow>().Select(dr => dr["BEM"]));
    }

    /// <summary>
    /// 查询: 服务失败时得空 DataSet, 经 Tracer 记录, 不抛出
    /// </summary>
    [Fact]
    public void QueryWithAFailingServiceGivesAnEmptyDataSet()
    {
        TALREVIAData data = new TALREVIAData { OracleDB = new OracleConnection(), proxy = new IntexReptServBLClient("missing.xml") };
        // ReadXml throws on the missing file; the expected result is an empty DataSet plus a log
        // holding the exception message, which names the file.
        string strLog = Logged(() => Assert.Empty(data.BuildTALREVIAData(UIRow(data)).Tables));
        Assert.Contains("missing.xml", strLog);
    }

    /// <summary>
    /// 打印预览: 同 GenerateReport, 写出 TALREVIA 工作表
    /// </summary>
    [Fact]
    public void PrintPreviewWritesTheDyeOrdersIntoTheTemplate()
    {
        DataSet setUI = new DataSet();
        DataTable dt = setUI.Tables.Add("DYEORDER");
        dt.Columns.Add("CO");
        dt.Columns.Add("ORDQTY", typeof(decimal));
        dt.Rows.Add("CO1", 1200.5m);
        dt.Rows.Add("CO2", 800m);

        TALREVIAReport report = PrintPreview(setUI);
        ISheet sheet = ReadBack().GetSheet("TALREVIA");

        // Indexes here are 0-based: GetRow(2).GetCell(5) is F3, the first data row, and
        // GetCell(11) is column L, where quantities are expected as numbers, not text.
        Assert.Equal("状态", sheet.GetRow(0).GetCell(0).StringCellValue);
        Assert.Equal("CO1", sheet.GetRow(2).GetCell(5).StringCellValue);
        Assert.Equal("CO2", sheet.GetRow(3).GetCell(5).StringCellValue);
        Assert.Equal(1200.5, sheet.GetRow(2).GetCell(11).NumericCellValue);
        Assert.Equal(800, sheet.GetRow(3).GetCell(11).NumericCellValue);
        // WriteExcelReport got "EXCEL", yet with PrintType "OpenExcel" the test expects Excel to
        // be shown.
        Assert.True(((Microsoft.Office.Interop.Excel._Application)report.exAgent._app).Visible);
    }

    /// <summary>
    /// 打印预览: 未查询时 (无 DYEORDER 表) 记录错误, 仍写出工作簿
    /// </summary>
    [Fact]
    public void PrintPreviewBeforeAnyQueryStillWritesAWorkbook()
    {
        string strLog = Logged(() => PrintPreview(new DataSet()));
        Assert.NotEmpty(strLog);
        ISheet sheet = ReadBack().GetSheet("TALREVIA");
        // With no data the sheet has no first row, so the "状态" heading seen in the other print
        // test is not in the template's first row.
        Assert.Null(sheet.GetRow(0));
    }

    static string AsStored(string strText)
    {
        // gb2312 gives two bytes per Chinese character and ISO-8859-1 maps each byte to one char,
        // so "加急" becomes four chars.
        return Encoding.GetEncoding("ISO-8859-1").GetString(Encoding.GetEncoding("gb2312").GetBytes(strText));
    }

    static DataRow UIRow(TALREVIAData data)
    {
        DataTable tableUI = new DataTable("UIData");
        foreach (string strColumn in new[] { "ORDER", "CO", "FACTORY", "STATUS", "fromdate", "enddate" })
        {
            tableUI.Columns.Add(strColumn, typeof(string));
        }
        DataRow dwUI = tableUI.NewRow();
        dwUI["ORDER"] = data.Right("000000" + "123", 6);
        dwUI["CO"] = "";
        dwUI["FACTORY"] = "AA";
        dwUI["STATUS"] = "B";
        dwUI["fromdate"] = "20000000";
        dwUI["enddate"] = "99999999";
        return dwUI;
    }

    static string Logged(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter error = Console.Error;
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            // Restored in finally, so a failing assertion inside action does not leave standard
            // error redirected.
            Console.SetError(error);
        }
        return log.ToString();
    }

    static TALREVIAReport PrintPreview(DataSet setUI)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Template));
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Report", "GALMETRA", "GALMETRAStandard.xls"), Template, true);
        // Removes an earlier output so ReadBack sees only this run's file; File.Delete does
        // nothing when it is absent.
        File.Delete(OutputFile());

        Dictionary<string, object> dicParamater = new Dictionary<string, object> { { "DocType", "" }, { "Company", "" }, { "ExcelFile", "" } };
        TALREVIAReport report = new TALREVIAReport(dicParamater);
        report.dsSource = setUI;
        report.PrintType = "OpenExcel";
        report.exAgent = new TALREVIAData(dicParamater).exAgent;
        report.WriteExcelReport("EXCEL");
        return report;
    }

    static string OutputFile()
    {
        // Dyeorder plus today's yyyyMMdd, in the temp folder where BaseReport.WriteExcelReport
        // saves.
        return Path.Combine(Path.GetTempPath(), "Dyeorder" + DateTime.Now.ToString("yyyyMMdd") + ".xls");
    }

    static IWorkbook ReadBack()
    {
        using (FileStream fs = new FileStream(OutputFile(), FileMode.Open, FileAccess.Read))
        {
            return new HSSFWorkbook(fs);
        }
    }
}
