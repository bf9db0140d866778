// 替身: Excel 的自动化接口。此处没有 Excel; 工作簿由 ExcelAgent 用 NPOI 生成, 这里只记下是否显示。
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel 应用程序接口
    /// </summary>
    public interface _Application
    {
        bool Visible { get; set; }
    }

    /// <summary>
    /// Excel 应用程序
    /// </summary>
    public class ApplicationClass : _Application
    {
        public bool Visible { get; set; }
    }
}
