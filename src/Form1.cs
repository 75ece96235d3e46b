/*
 * Moves records older than 90 days out of two live MySQL tables and into their history tables, one
 * record at a time. Form1 owns a WinForms timer that fires every 60 seconds. On each tick it
 * checks the static DataTransferIsRun flag of UsercrdtmTransfer and of ChargerecordinfoTransfer,
 * and for each class whose flag is false it starts that class's Transfer on a new background
 * thread. Each Transfer counts the rows older than the cutoff and then loops: it fetches a batch,
 * hands each record's insert-into-history and delete-by-RecordId pair to
 * DbHelperMySQL.ExecuteSqlTran, recounts and logs. The loop ends when no old rows remain, when a
 * batch finishes during hour 6, or when an exception is thrown, and every exit clears the flag so
 * a later tick can start the class again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ACS_Parking.BLL;
using ACS_Parking.Model;
using ACS_Parking.DBUtility;
using Util;

namespace HistoryDataTransfer
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Container that owns the timer created in InitializeComponent, so disposing the form also
        /// disposes the timer and stops its ticks.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The form has no fields or controls beyond the timer, so constructing it only builds and
        /// starts that timer.
        /// </summary>
        public Form1()
        {
            // Enables timer1, so the first Tick comes one interval (60000 ms) after construction,
            // not at startup.
            InitializeComponent();
        }

        /// <summary>
        /// 定时转移：每次触发时，未在进行的转移各在一个后台线程中启动
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // WinForms Timer ticks run on the UI thread while Transfer runs on worker threads, so
            // this flag is the only link between them. It is read here and written only by
            // Transfer.
            if (!UsercrdtmTransfer.DataTransferIsRun)
            {
                // IsBackground lets the process exit when the form closes even if a transfer is
                // mid-batch. The record being handled at that moment is cut off with its thread.
                new System.Threading.Thread(UsercrdtmTransfer.Transfer) { IsBackground = true }.Start();
            }
            // Checked independently of the first class, so the two tables can be moved at the same
            // time on separate threads.
            if (!ChargerecordinfoTransfer.DataTransferIsRun)
            {
                new System.Threading.Thread(ChargerecordinfoTransfer.Transfer) { IsBackground = true }.Start();
            }
        }


        /// <summary>
        /// Runs components.Dispose only on an explicit dispose (disposing true), which tears down
        /// the timer. The base call then releases the window itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 60000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Form1";
        }
        #endregion

        /// <summary>
        /// Assigned only in InitializeComponent, which must run before any Tick can reference it.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
    }

    /// <summary>
    /// Moves tc_usercrdtm rows whose Crdtm is older than 90 days into tc_usercrdtmhistory. All its
    /// state is static and shared by every thread that runs Transfer.
    /// </summary>
    public class UsercrdtmTransfer
    {
        /// <summary>
        /// Business-layer object for the live table, used only for counting and fetching old rows.
        /// Writes go straight through DbHelperMySQL.
        /// </summary>
        private static ACS_Parking.BLL.tc_usercrdtm usercrdtmBll = new ACS_Parking.BLL.tc_usercrdtm();

        /// <summary>
        /// Business-layer object for the history table. Transfer never calls it, because the
        /// history insert is built as raw SQL below.
        /// </summary>
        private static ACS_Parking.BLL.tc_usercrdtmhistory usercrdtmhistoryBll = new ACS_Parking.BLL.tc_usercrdtmhistory();

        /// <summary>
        /// 数据转移线程正在进行
        /// </summary>
        public static bool DataTransferIsRun = false;
        /// <summary>
        /// 数据转移
        /// </summary>
        public static void Transfer()
        {
            // Any exception from counting, fetching, inserting or logging ends the whole run in
            // the catch below. Records already moved stay moved, and the rest are found again by
            // the next run's count.
            try
            {
                // The condition compares a cutoff literal with Crdtm. The cutoff is Now minus 90
                // days formatted "yyyy-MM-dd HH:mm:ss" with the invariant culture, so the digits
                // and separators do not depend on the machine's regional settings. If Now is
                // 10:00:00, a row stamped 09:59:59 on the date 90 days back matches and a row
                // stamped 10:00:01 does not.
                int count = usercrdtmBll.GetTotalCount("'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > Crdtm ");
                // With a count of zero the loop body never runs, so the flag stays false and the
                // method simply returns.
                while (count > 0)
                {
                    // Raised only after the first count finds work. It is raised again on every
                    // pass.
                    DataTransferIsRun = true;

                    // Rebuilds the cutoff from the current time on each pass, so the boundary
                    // advances as the run goes on. The arguments are 1000, the same condition and
                    // "Crdtm".
                    List<ACS_Parking.Model.tc_usercrdtm> rs = usercrdtmBll.GetModelList(1000, "'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > Crdtm ", "Crdtm");
                    // A null or empty result skips the per-record work, but the loop still reaches
                    // the hour check and the recount.
                    if (rs != null && rs.Count > 0)
                    {
                        // Each record is committed by its own ExecuteSqlTran call, so a failure
                        // partway through the batch leaves the earlier records already moved.
                        foreach (ACS_Parking.Model.tc_usercrdtm usercrdtm in rs)
                        {
                            
                                #region 

                                // A fresh table per record holds exactly two entries, SQL text to
                                // parameter array. The two distinct StringBuilder instances are
                                // the keys, so neither entry overwrites the other.
                                Hashtable hashtable = new Hashtable();
                                StringBuilder strSql1 = new StringBuilder();
                                // The column list, the placeholder list and the parameter array
                                // must stay in the same order. The values below are assigned by
                                // array index, not by name.
                                strSql1.Append("insert into tc_usercrdtmhistory(");
                                strSql1.Append("UserName,CarCode,ChargeRuleID,CarLabel,CarColor,CarStyleid,InOrOut,Crdtm,ChannelID,ImagePath,InRecordID,OldCarCode,ParkingLotID,CarCode2,CarType,GUID,Vehicle_Type,Vehicle_Color,Plate_Color,CarBrand,Reliability,IsUpload,Serial,IsUploadImage,RecordID)");
                                strSql1.Append(" values (");
                                // Placeholders use the ?name form that MySql.Data binds by
                                // parameter name.
                                strSql1.Append("?UserName,?CarCode,?ChargeRuleID,?CarLabel,?CarColor,?CarStyleid,?InOrOut,?Crdtm,?ChannelID,?ImagePath,?InRecordID,?OldCarCode,?ParkingLotID,?CarCode2,?CarType,?GUID,?Vehicle_Type,?Vehicle_Color,?Plate_Color,?CarBrand,?Reliability,?IsUpload,?Serial,?IsUploadImage,?RecordID)");
                                // RecordID is copied as well, so the history row keeps the same id
                                // that the delete below targets.
                                MySql.Data.MySqlClient.MySqlParameter[] parameters1 = {
					new MySql.Data.MySqlClient.MySqlParameter("?UserName", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarCode", MySql.Data.MySqlClient.MySqlDbType.VarChar,50),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeRuleID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?CarLabel", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarColor", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarStyleid", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?InOrOut", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?Crdtm", MySql.Data.MySqlClient.MySqlDbType.DateTime),
					new MySql.Data.MySqlClient.MySqlParameter("?ChannelID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ImagePath", MySql.Data.MySqlClient.MySqlDbType.VarChar,200),
					new MySql.Data.MySqlClient.MySqlParameter("?InRecordID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?OldCarCode", MySql.Data.MySqlClient.MySqlDbType.VarChar,50),
					new MySql.Data.MySqlClient.MySqlParameter("?ParkingLotID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?CarCode2", MySql.Data.MySqlClient.MySqlDbType.VarChar,50),
					new MySql.Data.MySqlClient.MySqlParameter("?CarType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?GUID", MySql.Data.MySqlClient.MySqlDbType.VarChar,64),
					new MySql.Data.MySqlClient.MySqlParameter("?Vehicle_Type", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?Vehicle_Color", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?Plate_Color", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarBrand", MySql.Data.MySqlClient.MySqlDbType.VarChar,50),
					new MySql.Data.MySqlClient.MySqlParameter("?Reliability", MySql.Data.MySqlClient.MySqlDbType.VarChar,100),
					new MySql.Data.MySqlClient.MySqlParameter("?IsUpload", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?Serial", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?IsUploadImage", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?RecordID", MySql.Data.MySqlClient.MySqlDbType.Int32,11)};
                                // Index i of parameters1 takes the model field for the i-th column
                                // above, from 0 for UserName to 24 for RecordID. Adding a column
                                // means adding a declaration, a placeholder and an assignment at
                                // the same position.
                                parameters1[0].Value = usercrdtm.UserName;
                                parameters1[1].Value = usercrdtm.CarCode;
                                parameters1[2].Value = usercrdtm.ChargeRuleID;
                                parameters1[3].Value = usercrdtm.CarLabel;
                                parameters1[4].Value = usercrdtm.CarColor;
                                parameters1[5].Value = usercrdtm.CarStyleid;
                                parameters1[6].Value = usercrdtm.InOrOut;
                                parameters1[7].Value = usercrdtm.Crdtm;
                                parameters1[8].Value = usercrdtm.ChannelID;
                                parameters1[9].Value = usercrdtm.ImagePath;
                                parameters1[10].Value = usercrdtm.InRecordID;
                                parameters1[11].Value = usercrdtm.OldCarCode;
                                parameters1[12].Value = usercrdtm.ParkingLotID;
                                parameters1[13].Value = usercrdtm.CarCode2;
                                parameters1[14].Value = usercrdtm.CarType;
                                parameters1[15].Value = usercrdtm.GUID;
                                parameters1[16].Value = usercrdtm.Vehicle_Type;
                                parameters1[17].Value = usercrdtm.Vehicle_Color;
                                parameters1[18].Value = usercrdtm.Plate_Color;
                                parameters1[19].Value = usercrdtm.CarBrand;
                                parameters1[20].Value = usercrdtm.Reliability;
                                parameters1[21].Value = usercrdtm.IsUpload;
                                parameters1[22].Value = usercrdtm.Serial;
                                parameters1[23].Value = usercrdtm.IsUploadImage;
                                parameters1[24].Value = usercrdtm.RecordID;

                                // Pairs the insert text with its 25 parameters.
                                hashtable[strSql1] = parameters1;

                                // Removes the live row by the same RecordID that was just copied
                                // into the history insert.
                                StringBuilder strSql2 = new StringBuilder();
                                strSql2.Append("delete from tc_usercrdtm ");
                                strSql2.Append(" where RecordId=?RecordId");
                                MySql.Data.MySqlClient.MySqlParameter[] parameters2 = {
					new MySql.Data.MySqlClient.MySqlParameter("?RecordId", MySql.Data.MySqlClient.MySqlDbType.Int32,11)};
                                // Bound from the same model value as parameters1[24], which keeps
                                // the deleted row and the copied row in step.
                                parameters2[0].Value = usercrdtm.RecordID;

                                hashtable[strSql2] = parameters2;


                                // Both statements for one record go to DbHelperMySQL in a single
                                // call.
                                DbHelperMySQL.ExecuteSqlTran(hashtable);
                                #endregion
                            
                        }
                    }
                    // Checked only after a whole batch, so a run started during 06:00–06:59 still
                    // moves one batch before stopping. Each tick in that hour can start another
                    // run once the flag is cleared.
                    if (DateTime.Now.TimeOfDay.Hours == 6)
                    {
                        // Leaves the loop without recounting or logging this batch, and falls
                        // through to clear the flag.
                        break;
                    }
                    // A fresh count decides whether another pass runs. Rows that have aged past
                    // the moving cutoff during the run are included.
                    count = usercrdtmBll.GetTotalCount("'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > Crdtm ");
                    // Logs the size of the batch just handled and the remaining count.
                    Util.LogFile.WriteLogMessage("定时转移进出记录历史数据：" + rs.Count + "条，剩余：" + count);
                }
                // Reached after the count hits zero or after the hour-6 break, so the next tick
                // may start a new run.
                DataTransferIsRun = false;
            }
            catch (Exception ex)
            {
                // Cleared here too, otherwise a single failure would block every later tick from
                // starting this transfer.
                DataTransferIsRun = false;
                // The full exception text, including the stack trace, goes to the error log.
                // Nothing is retried until the next tick.
                Util.LogFile.WriteErrorLogMessage("tc_usercrdtm数据转移失败" + ex.ToString());
            }
        }
    }

    /// <summary>
    /// Entry point that only hosts Form1. The transfers are driven entirely by the form's timer.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The form has no controls of its own. Its timer starts both transfer methods every
            // minute, each while it is not already running.
            Application.EnableVisualStyles();
            // Must run before the first window is created, which is why it comes before
            // Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks on the message loop until the form closes. The timer's ticks need this loop,
            // so closing the form stops new transfers from starting.
            Application.Run(new Form1());
        }
    }

    /// <summary>
    /// Same scheme as UsercrdtmTransfer, applied to tc_chargerecordinfo rows older than 90 days by
    /// ChargeDate and copied into tc_chargerecordinfohistory. It keeps its own flag, so the two
    /// classes never block each other.
    /// </summary>
    public class ChargerecordinfoTransfer
    {
        /// <summary>
        /// Used to count and fetch the charge records past the cutoff.
        /// </summary>
        private static ACS_Parking.BLL.tc_chargerecordinfo chargeRecordInfoBll = new ACS_Parking.BLL.tc_chargerecordinfo();

        /// <summary>
        /// Not called by Transfer, because the history insert is written directly as SQL.
        /// </summary>
        private static ACS_Parking.BLL.tc_chargerecordinfohistory chargeRecordInfohistoryBll = new ACS_Parking.BLL.tc_chargerecordinfohistory();

        /// <summary>
        /// 数据转移线程正在进行
        /// </summary>
        public static bool DataTransferIsRun = false;
        /// <summary>
        /// 数据转移
        /// </summary>
        public static void Transfer()
        {
            // Any exception ends this run only, leaving UsercrdtmTransfer's thread unaffected, and
            // is logged in the catch.
            try
            {
                // The same 90-day invariant-culture cutoff, compared here against ChargeDate
                // instead of Crdtm.
                int count = chargeRecordInfoBll.GetTotalCount("'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > ChargeDate ");
                // A count of zero means no pass runs and the flag is never raised.
                while(count>0)
                {
                    // Raised inside the loop, so it is true only while there is work to do.
                    DataTransferIsRun = true;

                    // Recomputes the cutoff for every batch. The arguments are 1000, the condition
                    // and "ChargeDate".
                    List<ACS_Parking.Model.tc_chargerecordinfo> rs = chargeRecordInfoBll.GetModelList(1000, "'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > ChargeDate ", "ChargeDate");
                    if (rs != null && rs.Count > 0)
                    {
                        foreach (ACS_Parking.Model.tc_chargerecordinfo recordInfo in rs)
                        {
                          

                            #region Sql_begin

                            // One two-entry table per charge record, with distinct StringBuilder
                            // keys for the insert and the delete.
                            Hashtable hashtable = new Hashtable();
                            StringBuilder strSql1 = new StringBuilder();
                            strSql1.Append("insert into tc_chargerecordinfohistory(");
                            // Forty-two columns. Their order must match the placeholders and the
                            // parameters1 indices one for one.
                            strSql1.Append("ChannelID,ChargeRuleID,ChargeUserID,AmountType,EmplyNo,EmplyName,CarCode,CarStyleid,CarLabel,CarColor,InTime,OutTime,StopTime,RealChargeAmount,ChargeDate,ReductionAmount,ReductionType,ChargeType,InRecordID,OutRecordID,ReductionsName,BarCodeNo,ParkingLotID,ChargeMoney,ChargeAmount,NotChargeAmount,IsCharge,ReliefHour,LastOutTime,ChargeSource,DeviceId,PayRecordId,IsUpload,Serial,CarType,DeformityImage,IsImageUpload,IsReFund,GUID,InvoiceType,InvoiceStatus,RecordId)");
                            strSql1.Append(" values (");
                            strSql1.Append("?ChannelID,?ChargeRuleID,?ChargeUserID,?AmountType,?EmplyNo,?EmplyName,?CarCode,?CarStyleid,?CarLabel,?CarColor,?InTime,?OutTime,?StopTime,?RealChargeAmount,?ChargeDate,?ReductionAmount,?ReductionType,?ChargeType,?InRecordID,?OutRecordID,?ReductionsName,?BarCodeNo,?ParkingLotID,?ChargeMoney,?ChargeAmount,?NotChargeAmount,?IsCharge,?ReliefHour,?LastOutTime,?ChargeSource,?DeviceId,?PayRecordId,?IsUpload,?Serial,?CarType,?DeformityImage,?IsImageUpload,?IsReFund,?GUID,?InvoiceType,?InvoiceStatus,?RecordId)");
                            // Declares the parameters by name with their MySQL types. The values
                            // are filled by index right after.
                            MySql.Data.MySqlClient.MySqlParameter[] parameters1 = {
					new MySql.Data.MySqlClient.MySqlParameter("?ChannelID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeRuleID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeUserID", MySql.Data.MySqlClient.MySqlDbType.VarChar,100),
					new MySql.Data.MySqlClient.MySqlParameter("?AmountType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?EmplyNo", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?EmplyName", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarCode", MySql.Data.MySqlClient.MySqlDbType.VarChar,50),
					new MySql.Data.MySqlClient.MySqlParameter("?CarStyleid", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?CarLabel", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarColor", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?InTime", MySql.Data.MySqlClient.MySqlDbType.DateTime),
					new MySql.Data.MySqlClient.MySqlParameter("?OutTime", MySql.Data.MySqlClient.MySqlDbType.DateTime),
					new MySql.Data.MySqlClient.MySqlParameter("?StopTime", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?RealChargeAmount", MySql.Data.MySqlClient.MySqlDbType.Decimal,8),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeDate", MySql.Data.MySqlClient.MySqlDbType.DateTime),
					new MySql.Data.MySqlClient.MySqlParameter("?ReductionAmount", MySql.Data.MySqlClient.MySqlDbType.Decimal,8),
					new MySql.Data.MySqlClient.MySqlParameter("?ReductionType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?InRecordID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?OutRecordID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ReductionsName", MySql.Data.MySqlClient.MySqlDbType.VarChar,200),
					new MySql.Data.MySqlClient.MySqlParameter("?BarCodeNo", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?ParkingLotID", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeMoney", MySql.Data.MySqlClient.MySqlDbType.Decimal,8),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeAmount", MySql.Data.MySqlClient.MySqlDbType.Decimal,8),
					new MySql.Data.MySqlClient.MySqlParameter("?NotChargeAmount", MySql.Data.MySqlClient.MySqlDbType.Decimal,8),
					new MySql.Data.MySqlClient.MySqlParameter("?IsCharge", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?ReliefHour", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?LastOutTime", MySql.Data.MySqlClient.MySqlDbType.DateTime),
					new MySql.Data.MySqlClient.MySqlParameter("?ChargeSource", MySql.Data.MySqlClient.MySqlDbType.VarChar,10),
					new MySql.Data.MySqlClient.MySqlParameter("?DeviceId", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?PayRecordId", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?IsUpload", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?Serial", MySql.Data.MySqlClient.MySqlDbType.VarChar,20),
					new MySql.Data.MySqlClient.MySqlParameter("?CarType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?DeformityImage", MySql.Data.MySqlClient.MySqlDbType.VarChar,1000),
					new MySql.Data.MySqlClient.MySqlParameter("?IsImageUpload", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?IsReFund", MySql.Data.MySqlClient.MySqlDbType.Bit),
					new MySql.Data.MySqlClient.MySqlParameter("?GUID", MySql.Data.MySqlClient.MySqlDbType.VarChar,100),
					new MySql.Data.MySqlClient.MySqlParameter("?InvoiceType", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?InvoiceStatus", MySql.Data.MySqlClient.MySqlDbType.Int32,11),
					new MySql.Data.MySqlClient.MySqlParameter("?RecordId", MySql.Data.MySqlClient.MySqlDbType.Int32,11)};
                            // Indices 0 to 41 follow the column list, from ChannelID to RecordId.
                            // A mismatch would put a value into the wrong column when types allow
                            // it.
                            parameters1[0].Value = recordInfo.ChannelID;
                            parameters1[1].Value = recordInfo.ChargeRuleID;
                            parameters1[2].Value = recordInfo.ChargeUserID;
                            parameters1[3].Value = recordInfo.AmountType;
                            parameters1[4].Value = recordInfo.EmplyNo;
                            parameters1[5].Value = recordInfo.EmplyName;
                            parameters1[6].Value = recordInfo.CarCode;
                            parameters1[7].Value = recordInfo.CarStyleid;
                            parameters1[8].Value = recordInfo.CarLabel;
                            parameters1[9].Value = recordInfo.CarColor;
                            parameters1[10].Value = recordInfo.InTime;
                            parameters1[11].Value = recordInfo.OutTime;
                            parameters1[12].Value = recordInfo.StopTime;
                            parameters1[13].Value = recordInfo.RealChargeAmount;
                            parameters1[14].Value = recordInfo.ChargeDate;
                            parameters1[15].Value = recordInfo.ReductionAmount;
                            parameters1[16].Value = recordInfo.ReductionType;
                            parameters1[17].Value = recordInfo.ChargeType;
                            parameters1[18].Value = recordInfo.InRecordID;
                            parameters1[19].Value = recordInfo.OutRecordID;
                            parameters1[20].Value = recordInfo.ReductionsName;
                            parameters1[21].Value = recordInfo.BarCodeNo;
                            parameters1[22].Value = recordInfo.ParkingLotID;
                            parameters1[23].Value = recordInfo.ChargeMoney;
                            parameters1[24].Value = recordInfo.ChargeAmount;
                            parameters1[25].Value = recordInfo.NotChargeAmount;
                            parameters1[26].Value = recordInfo.IsCharge;
                            parameters1[27].Value = recordInfo.ReliefHour;
                            parameters1[28].Value = recordInfo.LastOutTime;
                            parameters1[29].Value = recordInfo.ChargeSource;
                            parameters1[30].Value = recordInfo.DeviceId;
                            parameters1[31].Value = recordInfo.PayRecordId;
                            parameters1[32].Value = recordInfo.IsUpload;
                            parameters1[33].Value = recordInfo.Serial;
                            parameters1[34].Value = recordInfo.CarType;
                            parameters1[35].Value = recordInfo.DeformityImage;
                            parameters1[36].Value = recordInfo.IsImageUpload;
                            parameters1[37].Value = recordInfo.IsReFund;
                            parameters1[38].Value = recordInfo.GUID;
                            parameters1[39].Value = recordInfo.InvoiceType;
                            parameters1[40].Value = recordInfo.InvoiceStatus;
                            // RecordId is carried into the history row, and the same value drives
                            // the delete below.
                            parameters1[41].Value = recordInfo.RecordId;

                            // The insert entry for this record.
                            hashtable[strSql1] = parameters1;
                            StringBuilder strSql2 = new StringBuilder();
                            // Deletes the live charge record only by its RecordId.
                            strSql2.Append("delete from tc_chargerecordinfo ");
                            strSql2.Append(" where RecordId=?RecordId");
                            MySql.Data.MySqlClient.MySqlParameter[] parameters2 = {
					new MySql.Data.MySqlClient.MySqlParameter("?RecordId", MySql.Data.MySqlClient.MySqlDbType.Int32,11)};
                            // Bound from the same field as parameters1[41], so the row removed is
                            // the row just copied.
                            parameters2[0].Value = recordInfo.RecordId;

                            // The delete entry, added to the same table as the insert.
                            hashtable[strSql2] = parameters2;


                            // The insert and the delete are submitted together in one call, per
                            // record.
                            DbHelperMySQL.ExecuteSqlTran(hashtable);
                            #endregion
                        }
                        
                    }
                    // As in the first class, the hour-6 stop is checked only after a full batch
                    // has been handled.
                    if (DateTime.Now.TimeOfDay.Hours == 6)
                    {
                        break;
                    }
                    // Recounts with a cutoff taken from the current time, which decides whether
                    // another pass runs.
                    count = chargeRecordInfoBll.GetTotalCount("'" + DateTime.Now.AddDays(-90).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) + "' > ChargeDate ");
                    // Logs the batch size and the number of charge records still older than the
                    // cutoff.
                    Util.LogFile.WriteLogMessage("定时转移收费记录历史数据：" + rs.Count + "条，剩余：" + count);
                }
                // Normal completion or the hour-6 break. Either way the next tick may start this
                // transfer again.
                DataTransferIsRun = false;
            }
            catch (Exception ex)
            {
                // Cleared after a failure so that the next tick starts a new attempt.
                DataTransferIsRun = false;
                Util.LogFile.WriteErrorLogMessage("tc_chargerecordinfo数据转移失败" + ex.ToString());
            }
        }
    }
}
