/*
 * Runs a dye-order query screen and exports its result to Excel. The window gathers order,
 * customer order, factory, status and delivery-date filters into a single detached row, and the
 * data class splices those values into an Oracle query whose result comes back as a table named
 * "DYEORDER" bound to the grid. Print preview passes the same result set to the report class,
 * which opens a template, adds a sheet, copies the rows into a fixed column layout from row 3 and
 * converts the quantity columns to numbers. SetUp must run before the window loads, because
 * Window_Loaded builds the filter row from the table SetUp creates.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ReflectionStudio.Components.UserControls;
using System.Data.OracleClient;
using ReflectionStudio.Core.Events;
using System.Data;
using System.Collections;
using System.Text;
using System.Windows.Interop;
using System.Windows.Input;

namespace WPFExcelReport
{
    /// <summary>
	/// TALREVIA 数据访问
	/// </summary>
    public class TALREVIAData : BaseFunction
    {
        #region  构造函数
        /// <summary>
        /// Used by the window, which assigns OracleDB and proxy right after construction.
        /// </summary>
        public TALREVIAData()
        {
        }
        /// <summary>
        /// Used by GenerateReport, which reads exAgent from the instance built this way.
        /// </summary>
        public TALREVIAData(Dictionary<string, object> DicGlobalPara)
            : base(DicGlobalPara)
        {
        }
        #endregion

        #region "GetVKPOS(获取VKPOS)"
        /// <summary>
        /// 获取VKPOS
        /// </summary> 
        ///<param name="dwUI">查询条件</param> 
        public System.Data.DataSet GetVKPOS(System.Data.DataRow dwUI)
        {
            // Vds is what is returned, so on any failure the caller gets an empty DataSet instead
            // of null.
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.DataSet Vds = new System.Data.DataSet();
            // The window binds the grid and the report reads its rows by this table name.
            string strTableName = "DYEORDER";
            byte[] temp;

            // Each filter is trimmed and its single quotes are doubled, because the values are
            // spliced into the SQL text inside quoted literals.
            string strORDER = dwUI["ORDER"].ToString().Trim().Replace("'", "''");
            string strCO = dwUI["CO"].ToString().Trim().Replace("'", "''");
            string strFACTORY = dwUI["FACTORY"].ToString().Trim().Replace("'", "''");
            // Dates are compared as text with ABPLIEFDAT; the window's defaults are the 8-digit
            // strings "20000000" and "99999999".
            string strfromdate = dwUI["fromdate"].ToString().Trim().Replace("'", "''");
            string strenddate = dwUI["enddate"].ToString().Trim().Replace("'", "''");
            string strSTATUS = dwUI["STATUS"].ToString().Trim().Replace("'", "''");

            try
            {
                // A fresh command is created on the connection for each call, replacing any
                // earlier one.
                orlReadCommand = OracleDB.CreateCommand();
                // Order positions of kind 'D7' that are not flagged deleted are outer-joined to
                // batch data (C), to allocations summed and concatenated per position through
                // windowed SUM and STRAGG (D), and to sales-order details (E). Sentinels switch
                // filters off: order '000000' and factory 'AA' match all, and status 'A' includes
                // rows whose ABPERLKZ is not blank. The customer order is matched as a substring,
                // so an empty CO becomes LIKE '%%'. Quantities are scaled by 100 or 1000, and rows
                // are sorted by factory, order kind and numeric order number.
                orlReadCommand.CommandText = " SELECT DECODE(A.ABPERLKZ,'J','FINISHED') AS ABPERLKZ,A.ABPANRKR,A.ABPAUFKRS,  TO_NUMBER(A.ABPAUFLFD) AS FLFD,TO_NUMBER(A.ABPAUFPOS) AS FPOS,B.ABKKDAUFTNR AS CO,E.VKPLIEFTERM,  E.MER,E.VKPART,E.VKPFARBE,E.REMARK,A.ABPSOLLMENGE5/100 AS ORDQTY,A.ABPSTARTDAT,  A.ABPLIEFDAT,C.ABAKDPARTIE,C.ABARESMG/1000 AS BATQTY,C.ABAKDAUFDAT,  C.BEM,C.ABANEUDAT,C.STATUS,A.ABPZUGKG/100 as ALLQTY,  D.ZUNEUDAT AS ALLDATE,D.DN,D.ZUSPPART  AS SPPART,D.VVVERSDAT AS ISSDATE,D.DNQTY AS DNQTY  FROM ABPOS A,ABKOPF B,  (SELECT C.ABAMANDANT,C.ABAAUFKRS,C.ABAAUFLFD,C.ABAAUFPOS,C.ABAKDAUFDAT,  TRIM(C.ABABEM1)||TRIM(C.ABABEM2) AS BEM,  C.ABAKDPARTIE,C.ABARESMG,C.ABANEUDAT,TRIM(SUBSTR(C.ABAKDAUFTNR,9,2)) AS STATUS  FROM ABAUFM C WHERE C.ABAAUFTYP = 'V'  AND C.ABAAPOS>'0001' AND C.ABAVKAUFTYP = ' ') C,  (SELECT DISTINCT Z.ZUMANDANT,Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS,  SUM(Z.ZUEINTKG / 1000)OVER(PARTITION BY Z.ZUMANDANT,Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS) AS ALLQTY,  stragg(distinct Z.ZUNEUDAT)OVER(PARTITION BY Z.ZUMANDANT, Z.ZUAUFKRS, Z.ZUAUFLFD, Z.ZUAUFPOS) as ZUNEUDAT,  STRAGG(DISTINCT TO_NUMBER(B.GABAUFKRS || B.GABAUFLFD))OVER(PARTITION BY Z.ZUMANDANT,  Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS) AS DN,  STRAGG(DISTINCT Z.ZUSPPART)OVER(PARTITION BY Z.ZUMANDANT,Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS) AS ZUSPPART,  STRAGG(DISTINCT C.VVVERSDAT)OVER(PARTITION BY Z.ZUMANDANT,Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS) AS VVVERSDAT,  SUM(DISTINCT C.KG)OVER(PARTITION BY Z.ZUMANDANT,Z.ZUAUFKRS,Z.ZUAUFLFD,Z.ZUAUFPOS) AS DNQTY  FROM ZUTEI Z,GABEW A,GABEW B,(SELECT VVTMANDANT,VVVERSDAT,SUBSTR(VVTART,1,20) AS VVTART,  VVTVAR,VVTFARBE,VVTKG/1000 AS KG,VVTLIEFSCH,VVTLIEFSCHPOS,V2.VVTAUFKRS,V2.VVTAUFLFD,V2.VVTAUFPOS  FROM VVLIEF V1,VVTLIEF V2 WHERE V1.VVMANDANT = V2.VVTMANDANT AND V1.VVLIEFSCH = V2.VVTLIEFSCH ) C  WHERE Z.ZUMANDANT = B.GABMANDANT AND Z.ZUPARTIE = B.GABPARTIE  AND Z.ZUPARTIEKZ = B.GABPARTIEKZ AND Z.ZULBEHI = B.GABLBEHI  AND B.GABMANDANT = A.GABMANDANT AND B.GABJJJJ = A.GABJJJJ  AND B.GABBELEG = A.GABBELEG  AND B.GABPARTIE = A.GABPARTIE AND B.GABPARTIEKZ = A.GABPARTIEKZ  AND B.GABLFDNR = A.GABLFDNR+1 AND B.GABFC = A.GABFC AND B.GABMANDANT = C.VVTMANDANT  AND B.GABART = C.VVTART AND B.GABVAR = C.VVTVAR AND B.GABFARBE = C.VVTFARBE  AND B.GABAUFKRS = C.VVTAUFKRS AND B.GABAUFLFD = C.VVTAUFLFD AND B.GABAUFPOS = C.VVTAUFPOS  AND A.GABBS = '20' AND B.GABBS = '21' AND B.GABFC = 'VV20' AND Z.ZUFLAG = 'S') D,  (SELECT A.ABAMANDANT,A.ABAAUFKRS,A.ABAAUFLFD,A.ABAAUFPOS,  STRAGG(B.VKPNEUBEN)OVER(PARTITION BY A.ABAAUFKRS,A.ABAAUFLFD,A.ABAAUFPOS) AS MER,  B.VKPART,B.VKPFARBE,B.VKPLIEFTERM,  STRAGG(DISTINCT TRIM(B.VKPKDBEZ))OVER(PARTITION BY A.ABAAUFKRS,A.ABAAUFLFD,A.ABAAUFPOS) AS REMARK  FROM ABAUFM A,VKPOS B  WHERE A.ABAMANDANT = B.VKPMANDANT AND A.ABAVKAUFKRS = B.VKPAUFKRS  AND A.ABAVKAUFLFD = B.VKPAUFLFD AND A.ABAVKAUFPOS = B.VKPAUFPOS  AND A.ABAVKAUFTYP = 'K' AND B.VKPSA <>'AJ') E  WHERE A.ABPMANDANT = B.ABKMANDANT AND A.ABPAUFKRS = B.ABKAUFKRS  AND A.ABPAUFLFD = B.ABKAUFLFD AND A.ABPMANDANT = C.ABAMANDANT(+)  AND A.ABPAUFKRS = C.ABAAUFKRS(+) AND A.ABPAUFLFD = C.ABAAUFLFD(+)  AND A.ABPAUFPOS = C.ABAAUFPOS(+) AND A.ABPMANDANT = D.ZUMANDANT(+) AND A.ABPAUFKRS = D.ZUAUFKRS(+)  AND A.ABPAUFLFD = D.ZUAUFLFD(+) AND A.ABPAUFPOS = D.ZUAUFPOS(+)  AND A.ABPMANDANT = E.ABAMANDANT(+) AND A.ABPAUFKRS = E.ABAAUFKRS(+) AND A.ABPAUFLFD = E.ABAAUFLFD(+)  AND A.ABPAUFPOS = E.ABAAUFPOS(+) AND A.ABPAUFKRS = 'D7' AND A.ABPLOEKZ <>'J'  AND (A.ABPAUFLFD = '" + strORDER + "' OR '" + strORDER + "' = '000000')  AND A.ABPLIEFDAT >='" + strfromdate + "' AND A.ABPLIEFDAT <= '" + strenddate + "'  AND (A.ABPANRKR ='" + strFACTORY + "' OR '" + strFACTORY + "' = 'AA')  AND (A.ABPERLKZ = ' ' OR '" + strSTATUS + "' = 'A')  AND TRIM(B.ABKKDAUFTNR) LIKE '%" + strCO + "%' ORDER BY 2,3,4 ";

                // Only the first table of the proxy's result is used.
                ds = Connect2Proxy(orlReadCommand);
                // With no table returned, nothing is renamed and Vds stays empty.
                if (ds.Tables.Count > 0)
                {
                    ds.Tables[0].TableName = strTableName;
                    foreach (DataRow dr in ds.Tables[strTableName].Rows)
                    {
                        // REMARK and BEM are rebuilt by turning each character back into one byte
                        // with ISO-8859-1 and decoding those bytes as GB2312, so Chinese text that
                        // arrived as Latin-1 characters becomes readable; a DBNull turns into an
                        // empty string.
                        temp = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr["REMARK"].ToString().Trim());
                        dr["REMARK"] = System.Text.Encoding.GetEncoding("gb2312").GetString(temp);
                        temp = System.Text.Encoding.GetEncoding("ISO-8859-1").GetBytes(dr["BEM"].ToString().Trim());
                        dr["BEM"] = System.Text.Encoding.GetEncoding("gb2312").GetString(temp);
                    }
                }
                // Merge copies the renamed table into the set that is returned.
                Vds.Merge(ds);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller still receives Vds.
                Tracer.Error(ex.StackTrace, ex);
            }
            return Vds;

        }
        #endregion

        #region "BuildTALREVIAData(构造TALREVIAData数据集)"
        /// <summary>
        /// 构造TALREVIAData数据集
        /// </summary> 
        ///<param name="dwUI">设置参数</param>
        public System.Data.DataSet BuildTALREVIAData(System.Data.DataRow dwUI)
        {
            System.Data.DataSet dsTemp = new System.Data.DataSet();
            try
            {
                // GetVKPOS is the only source, merged into a new set so the caller owns the
                // result.
                dsTemp.Merge(GetVKPOS(dwUI));

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            return dsTemp;
        }
        #endregion
    }

    /// <summary>
    /// TALREVIA.xaml 的交互逻辑
    /// </summary>
    public partial class TALREVIA : DocumentBase
    {
        /// <summary>
        /// Set in SetUp from the parameter dictionary and passed on to the data helpers.
        /// </summary>
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        /// <summary>
        /// Replaced in SetUp by a command created on the connection.
        /// </summary>
        public OracleCommand orlReadCommand = new OracleCommand();
        private Dictionary<string, object> dicParamater;
        /// <summary>
        /// Holds the latest query result; it is the grid's source and the report's data.
        /// </summary>
        public DataSet setUI = new DataSet();
        public DataSet dsResult;

        /// <summary>
        /// m_Data runs queries; m_DataX is rebuilt for every report so its exAgent can be handed to
        /// the report.
        /// </summary>
        private TALREVIAData m_Data;
        private TALREVIAData m_DataX;
        public DataSet dsParamaters;
        public DataRow dwABPOS;
        public  DataRow dwVKPOS;

        //数据库连接相关
        public INTEX.DataBase.Tools.INTEXDBC INTEXDBC;

        /// <summary>
        /// Filter row created in Window_Loaded from tableUI; it is never added to the table and
        /// only carries the values GetVKPOS reads.
        /// </summary>
        DataRow dwUI;
        DataTable tableUI;

        /// <summary>
        /// Remember the picker values between queries; empty until a date is chosen or
        /// btnQuery_Click fills in a default.
        /// </summary>
        string fromdate = "";
        string enddate = "";

        public TALREVIA()
        {
            InitializeComponent();
            Name = "Dye_Order";
        }

        /// <summary>
        /// Expects the keys "OracleDB", "dsParamaters" and "proxy"; a missing key throws here,
        /// since nothing in this method catches it.
        /// </summary>
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            base.SetUp(dicParamater);

            InitializeComponent();

            this.dicParamater = dicParamater;

            //读取数据库连接库
            OracleDB = (OracleConnection)dicParamater["OracleDB"];
            dsParamaters = (DataSet)dicParamater["dsParamaters"];

            //开始连接服务器
             proxy = (IntexReptServBLClient)dicParamater["proxy"];

            orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";

            //链接databae
            m_Data = new TALREVIAData();
            // The parameterless constructor leaves connection and proxy to be assigned here.
            m_Data.OracleDB = OracleDB;
            m_Data.proxy = proxy;

            // 初始化数据库连接等
            INTEXDBC = new INTEX.DataBase.Tools.INTEXDBC(OracleDB, proxy);


            // Column names must match the keys GetVKPOS reads from the filter row.
            tableUI = new DataTable("UIData");
            tableUI.Columns.Add("ORDER", typeof(System.String));
            tableUI.Columns.Add("CO", typeof(System.String));
            tableUI.Columns.Add("FACTORY", typeof(System.String));
            tableUI.Columns.Add("STATUS", typeof(System.String));
            tableUI.Columns.Add("fromdate", typeof(System.String));
            tableUI.Columns.Add("enddate", typeof(System.String));

        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void InitDataBinding()
        {
        }


        /// <summary>
        /// 加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // A query that runs before this point finds dwUI null; the exception is logged in
                // btnQuery_Click.
                dwUI = tableUI.NewRow();
                InitDataBinding();
                txtORDER.Focus();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// 查询方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing and accepting changes empties the set so the next merge does not mix
                // old and new rows.
                setUI.Clear();
                setUI.AcceptChanges();
                string strORDER;
                string strCO;
                string strFACTORY;
                string strSTATUS;

                // The input is padded with six leading zeros and the right six characters kept:
                // "123" gives "000123", and an empty box gives "000000", which the query reads as
                // any order.
                strORDER = m_Data.Right("000000" + txtORDER.Text.Trim(), 6);
                strCO = txtCO.Text.Trim();
                strFACTORY = txtFACTORY.Text.Trim();
                // Checked gives "A", which includes finished positions; unchecked gives "B", which
                // keeps only positions whose ABPERLKZ is blank.
                strSTATUS = CheckBox1.IsChecked.Value.ToString();
                if (strSTATUS == "True")
                {
                    strSTATUS = "A";
                }
                else
                {
                    strSTATUS = "B";
                }

                // "AA" is the sentinel the query treats as any factory.
                if (strFACTORY == "")
                {
                    strFACTORY = "AA";
                }
                // Once a default is stored it stays in the field, so later queries use it until a
                // picker changes the value.
                if (fromdate == "")
                {
                    fromdate = "20000000";
                }
                if (enddate == "")
                {
                    enddate = "99999999";
                }

                dwUI["ORDER"] = strORDER;
                dwUI["CO"] = strCO;
                dwUI["FACTORY"] = strFACTORY;
                dwUI["STATUS"] = strSTATUS;
                dwUI["fromdate"] = fromdate;
                dwUI["enddate"] = enddate;

                // On failure the merged set has no "DYEORDER" table, and the grid's context
                // becomes null.
                setUI.Merge(m_Data.BuildTALREVIAData(dwUI));
                MasterDg.DataContext = setUI.Tables["DYEORDER"];

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// 打印预览
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrintPreview_Click(object sender, RoutedEventArgs e)
        {
            // Export always runs in "OpenExcel" mode.
            GenerateReport("OpenExcel");
        }

        /// <summary>
        /// 生成报表
        /// </summary>
        private void GenerateReport(string PrintType)
        {
            try
            {
                // The instance is built with the dictionary so that it provides exAgent; Excel
                // stays hidden while the sheet is filled.
                m_DataX = new TALREVIAData(dicParamater);
                Microsoft.Office.Interop.Excel._Application oApp = (Microsoft.Office.Interop.Excel._Application)m_DataX.exAgent._app;
                oApp.Visible = false;

                m_DataX.OracleDB = OracleDB;
                m_DataX.proxy = proxy;
                // The report uses whatever setUI holds, which is empty if no query has run.
                TALREVIAReport rptOperationSheet = new TALREVIAReport(dicParamater);
                rptOperationSheet.dsSource = setUI;
                rptOperationSheet.PrintType = "OpenExcel";
                rptOperationSheet.exAgent = m_DataX.exAgent;
                rptOperationSheet.WriteExcelReport("EXCEL");
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }

        }

        private void FROM_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // The field is cleared first, so if GetDate throws it stays empty and the next
                // query falls back to the default.
                fromdate = "";
                fromdate = m_Data.GetDate(sender);
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// Mirrors the start-date handler for the upper bound of the delivery-date range.
        /// </summary>
        private void END_DATE_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                enddate = "";
                enddate = m_Data.GetDate(sender);

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        /// <summary>
        /// 按Enter盘
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtART_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only the Enter key starts a query; the handler is given null arguments, which it
            // does not read.
            if (e.Key != Key.Return)
                return;

            btnQuery_Click(null, null);

        }


    }







    /// <summary>
    /// TALREVIAReport
    /// </summary> 
    class TALREVIAReport : BaseReport
    {
        public OracleConnection OracleDB;
        public IntexReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();

        private Dictionary<string, object> dicParamater;
        public DataSet dsResult;
        public DataSet setUI = new DataSet();

        string ABPAUFFKRS;
        string ABPAUFFLFD;
        string ABPAUFFPOS;
        string DocType;
        string strCompany;
        string strExcelFile;

        string CellName = "";
        string CellValue = "";

        public TALREVIAReport()
        {

        }
        /// <summary>
        /// Reads "DocType", "Company" and "ExcelFile" from the dictionary, and a missing key
        /// throws; the names are added to the inherited columns list.
        /// </summary>
        public TALREVIAReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            DocType = dicParamater["DocType"].ToString().Trim();
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();

            columns.Add("DD");
            columns.Add("DELDATEF");
            columns.Add("DELDATE");
            columns.Add("ORDERDATE");
            columns.Add("CUSTOMER");
            columns.Add("TYPE");
            columns.Add("ORDERNO");
            columns.Add("VKPAUFPOS");
            columns.Add("ENTERUSER");
            columns.Add("ARTICLE");
            columns.Add("COLOR");
            columns.Add("ORDQTY");
            columns.Add("ALLQTY");
            columns.Add("SHIPQTY");
            columns.Add("INVQTY");
            columns.Add("OPENQTY");
            columns.Add("UNIT");
            columns.Add("REMARK");
       
        }


        /// <summary>
        /// 写Excel
        /// </summary> 
        ///<param name="columns">需要格式化的列</param>
        ///<param name="setSource">数据集</param>
        ///<param name="xStart">开始X轴</param>
        ///<param name="yStart">开始Y轴</param>
        public void FillInExcelData(System.Collections.ArrayList columns, DataSet setSource, int xStart = 2, int yStart = 1)
        {
            try
            {
                // dtShow fixes the Excel column order: ORDQTY is column 12, BATQTY 16, ALLQTY 21
                // and DNQTY 26.
                System.Data.DataTable dtTemp = setSource.Tables["DYEORDER"];
                DataTable dtShow = new DataTable();
                dtShow.Columns.Add("ABPERLKZ", typeof(System.String));
                dtShow.Columns.Add("ABPANRKR", typeof(System.String));
                dtShow.Columns.Add("ABPAUFKRS", typeof(System.String));
                dtShow.Columns.Add("FLFD", typeof(System.String));
                dtShow.Columns.Add("FPOS", typeof(System.String));
                dtShow.Columns.Add("CO", typeof(System.String));
                dtShow.Columns.Add("VKPLIEFTERM", typeof(System.String));
                dtShow.Columns.Add("MER", typeof(System.String));
                dtShow.Columns.Add("VKPART", typeof(System.String));
                dtShow.Columns.Add("VKPFARBE", typeof(System.String));
                dtShow.Columns.Add("REMARK", typeof(System.String));
                dtShow.Columns.Add("ORDQTY", typeof(System.Decimal));
                dtShow.Columns.Add("ABPSTARTDAT", typeof(System.String));
                dtShow.Columns.Add("ABPLIEFDAT", typeof(System.String));
                dtShow.Columns.Add("ABAKDPARTIE", typeof(System.String));
                dtShow.Columns.Add("BATQTY", typeof(System.Decimal));
                dtShow.Columns.Add("ABAKDAUFDAT", typeof(System.String));
                dtShow.Columns.Add("BEM", typeof(System.String));
                dtShow.Columns.Add("ABANEUDAT", typeof(System.String));
                dtShow.Columns.Add("STATUS", typeof(System.String));
                dtShow.Columns.Add("ALLQTY", typeof(System.Decimal));
                dtShow.Columns.Add("ALLDATE", typeof(System.String));
                dtShow.Columns.Add("DN", typeof(System.String));
                dtShow.Columns.Add("SPPART", typeof(System.String));
                dtShow.Columns.Add("ISSDATE", typeof(System.String));
                dtShow.Columns.Add("DNQTY", typeof(System.Decimal));

                // With MissingSchemaAction.Ignore, only columns dtShow already has are copied, in
                // dtShow's order, and any other source columns are dropped.
                dtShow.Merge(dtTemp, false, MissingSchemaAction.Ignore);

                // Data starts at row 3, column 1 of the sheet.
                exAgent.DataTableToExcel(dtShow, 3, 1);

                // The last data row is rowsCount + 2 because the rows start at row 3; for example,
                // 10 rows fill rows 3 to 12.
                Int32 rowsCount = dtShow.Rows.Count;
                // Converts the quantity column over the data rows so that Excel treats the cells
                // as numbers.
                exAgent.BatchConvert2Number(3, 12, rowsCount + 2, 12);
                exAgent.BatchConvert2Number(3, 16, rowsCount + 2, 16);
                exAgent.BatchConvert2Number(3, 21, rowsCount + 2, 21);
                exAgent.BatchConvert2Number(3, 26, rowsCount + 2, 26);
                // Writes the header label into the top-left cell.
                exAgent.SetCellValue(1, 1, "状态", false);

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }


        }

        public override void WriteExcelReport(string fileType)
        {
            try
            {
                string strFileName = "";
                string localTime = "";
                string strSheetName = "TALREVIA";

                // The template name is fixed here, replacing the value read from the dictionary.
                strExcelFile = "GALMETRA\\GALMETRAStandard.xls";
                string TemplatePath = "C:\\intex.w\\Report\\" + strExcelFile;
                exAgent.Open(TemplatePath);
                exAgent.strExcelFile = strExcelFile;

                // The file name is "Dyeorder" plus an eight-digit date stamp, and the time loses
                // its colons, so "14:05" becomes "1405".
                string LUPDATE = DateTime.Now.ToString("yyyyMMdd");

                strFileName = "Dyeorder" + LUPDATE + ".xls";
                localTime = DateTime.Now.ToShortTimeString().Replace(":", "");

                exAgent.CreateNewSheet(strFileName, strSheetName, localTime, "", "");

                // The data is filled in before the base class writes the workbook out in
                // "OpenExcel" mode.
                FillInExcelData(columns, dsSource, 3, 1);

                base.WriteExcelReport("OpenExcel");


            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown.
                Tracer.Error(ex.StackTrace, ex);
            }
        }







    }






}
