/*
 * Builds an .xls workbook from a template with NPOI, taking 1-based rows and columns that GetCell
 * shifts to NPOI's 0-based indexes. Calls run in order: Open loads the template, CreateNewSheet
 * renames the first sheet and sets the output name, the write methods fill that sheet, and Save
 * writes to a folder.
 */
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace WPFExcelReport
{
    /// <summary>
    /// Excel 代理: 用 NPOI 按模板生成工作簿 (行、列从 1 起, 同 Excel)
    /// </summary>
    public class ExcelAgent
    {
        public object _app = new Microsoft.Office.Interop.Excel.ApplicationClass();
        public string strExcelFile;
        private IWorkbook workbook;
        /// <summary>
        /// Set only by CreateNewSheet; Save before it has no file name to combine and throws.
        /// </summary>
        private string strFileName;

        #region "Open(打开模板)"
        /// <summary>
        /// 打开模板
        /// </summary>
        public void Open(string strTemplate)
        {
            // The stream closes once HSSFWorkbook has read it, so Save never writes back to the
            // template.
            using (FileStream fs = new FileStream(strTemplate, FileMode.Open, FileAccess.Read))
            {
                workbook = new HSSFWorkbook(fs);
            }
        }
        #endregion

        #region "CreateNewSheet(命名工作表与输出文件)"
        /// <summary>
        /// 命名工作表与输出文件
        /// </summary>
        public void CreateNewSheet(string strFileName, string strSheetName, string strTime, string strPara1, string strPara2)
        {
            this.strFileName = strFileName;
            workbook.SetSheetName(0, strSheetName);
        }
        #endregion

        #region "DataTableToExcel(写入数据表)"
        /// <summary>
        /// 从 startRow 行 startCol 列起写入数据表的值
        /// </summary>
        public void DataTableToExcel(DataTable dt, int startRow, int startCol)
        {
            // Values go in as text via ToString, DBNull as an empty string. Example: startRow 3,
            // startCol 6 puts table cell [0,0] in F3 and [1,0] in F4.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    SetCellValue(startRow + i, startCol + j, dt.Rows[i][j].ToString(), false);
                }
            }
        }
        #endregion

        #region "BatchConvert2Number(转为数字)"
        /// <summary>
        /// 区域中内容为数字的单元格转为数字单元格
        /// </summary>
        public void BatchConvert2Number(int startRow, int startCol, int endRow, int endCol)
        {
            double dblValue;
            for (int i = startRow; i <= endRow; i++)
            {
                for (int j = startCol; j <= endCol; j++)
                {
                    ICell cell = GetCell(i, j);
                    // Bounds are inclusive; missing cells in the range are created blank. Only
                    // text that double.TryParse accepts under the current culture changes: "800"
                    // becomes the number 800, "CO1" stays text.
                    if (cell.CellType == CellType.String && double.TryParse(cell.StringCellValue, out dblValue))
                    {
                        cell.SetCellValue(dblValue);
                    }
                }
            }
        }
        #endregion

        #region "SetCellValue(写单元格)"
        /// <summary>
        /// 写一个单元格
        /// </summary>
        public void SetCellValue(int row, int col, string strValue, bool blnPara)
        {
            // blnPara does not affect the result; the cell always holds a string.
            GetCell(row, col).SetCellValue(strValue);
        }
        #endregion

        #region "Save(保存)"
        /// <summary>
        /// 以 CreateNewSheet 所给文件名存入 strFolder
        /// </summary>
        public void Save(string strFolder)
        {
            using (FileStream fs = new FileStream(Path.Combine(strFolder, strFileName), FileMode.Create))
            {
                workbook.Write(fs);
            }
        }
        #endregion

        /// <summary>
        /// 取单元格, 没有时创建
        /// </summary>
        private ICell GetCell(int row, int col)
        {
            ISheet sheet = workbook.GetSheetAt(0);
            // Example: row 3, col 6 becomes indexes 2 and 5, cell F3; existing cells are reused
            // and overwritten.
            IRow cells = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            return cells.GetCell(col - 1) ?? cells.CreateCell(col - 1);
        }
    }
}
