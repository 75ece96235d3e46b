/*
 * Integration tests against the configured MySQL database. Each test seeds the live tables, runs a
 * transfer through its entry point, and then checks the history tables, the rows left behind, the
 * log files and the DataTransferIsRun flags.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ACS_Parking.DBUtility;
using MySql.Data.MySqlClient;
using Xunit;

namespace HistoryDataTransfer.Tests
{
    // The tests share one database, so they run one at a time (one class), each from empty tables and no logs.
    public class TransferTests
    {
        static readonly string LogDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        /// <summary>
        /// xUnit makes a new instance for every test, so this reset runs before each one.
        /// </summary>
        public TransferTests()
        {
            Sql("truncate tc_usercrdtm; truncate tc_usercrdtmhistory; truncate tc_chargerecordinfo; truncate tc_chargerecordinfohistory");
            if (Directory.Exists(LogDir)) Directory.Delete(LogDir, true);
        }

        /// <summary>
        /// Filling a DataTable serves both queries and plain statements. A statement that returns
        /// no rows gives an empty table.
        /// </summary>
        static DataTable Sql(string sql, params MySqlParameter[] parameters)
        {
            using (var conn = new MySqlConnection(DbHelperMySQL.connectionString))
            using (var cmd = new MySqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                var table = new DataTable();
                new MySqlDataAdapter(cmd).Fill(table);
                return table;
            }
        }

        // In the 6 o'clock hour the program stops after its first batch, before that batch's log line.
        static bool SixOClock { get { return DateTime.Now.Hour == 6; } }

        /// <summary>
        /// Returns "" when the file is absent, so Contains checks on it fail instead of throwing.
        /// </summary>
        static string Log(string prefix)
        {
            string file = Path.Combine(LogDir, prefix + DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        // Every column gets a value of its own (the row's n in each), dateColumn a time daysOld days ago.
        static void InsertRow(string table, string dateColumn, int n, int daysOld)
        {
            // "limit 0" fetches only the column schema, in table order, which matches the unnamed
            // value list of the insert below.
            var columns = Sql("select * from " + table + " limit 0").Columns.Cast<DataColumn>();
            // For n = 2 and column index 3, the values are "s2_3" for a string, 203 for an
            // integer, 203.25 for a decimal, 2020-01-01 plus 203 days for a date, and (2 + 3) % 2
            // = 1 for a ulong bit column.
            var values = columns.Select((c, i) => new MySqlParameter("?" + c.ColumnName,
                c.ColumnName == dateColumn ? DateTime.Now.AddDays(-daysOld)
                : c.DataType == typeof(string) ? "s" + n + "_" + i
                : c.DataType == typeof(DateTime) ? new DateTime(2020, 1, 1).AddDays(n * 100 + i)
                : c.DataType == typeof(decimal) ? n * 100 + i + 0.25m
                : c.DataType == typeof(ulong) ? (object)(ulong)((n + i) % 2)
                : n * 100 + i)).ToArray();
            Sql("insert into " + table + " values (" + string.Join(",", values.Select(p => p.ParameterName)) + ")", values);
        }

        static void MovesOldRowsWithEveryColumn(string table, string dateColumn, Action transfer, Func<bool> isRun, string logLine)
        {
            // The rows are 100, 91 and 10 days old. The test expects the first two to move to
            // history and the 10-day-old row to stay.
            InsertRow(table, dateColumn, 1, 100);
            InsertRow(table, dateColumn, 2, 91);
            InsertRow(table, dateColumn, 3, 10);
            DataTable before = Sql("select * from " + table + " order by RecordId");

            // The cutoff must reach the database in a form it reads under any culture, en-US too.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The culture is switched only for the transfer call, and the finally block restores
            // it even if the transfer throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try { transfer(); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }

            DataTable history = Sql("select * from " + table + "history order by RecordId");
            DataTable live = Sql("select * from " + table);
            Assert.Equal(2, history.Rows.Count);
            // Comparing ItemArray values checks that every column arrived in history unchanged.
            Assert.Equal(before.Rows[0].ItemArray, history.Rows[0].ItemArray);
            Assert.Equal(before.Rows[1].ItemArray, history.Rows[1].ItemArray);
            Assert.Equal(before.Rows[2].ItemArray, Assert.Single(live.Rows.Cast<DataRow>()).ItemArray);
            // The success line must report the count moved, here 2, except in the six o'clock
            // hour, when it is not written.
            Assert.Equal(!SixOClock, Log("").Contains(logLine + "2条"));
            Assert.False(isRun());
        }

        [Fact]
        public void UsercrdtmTransferMovesOnlyOldRowsWithEveryColumn()
        {
            MovesOldRowsWithEveryColumn("tc_usercrdtm", "Crdtm", UsercrdtmTransfer.Transfer, () => UsercrdtmTransfer.DataTransferIsRun, "定时转移进出记录历史数据：");
        }

        [Fact]
        public void ChargerecordinfoTransferMovesOnlyOldRowsWithEveryColumn()
        {
            MovesOldRowsWithEveryColumn("tc_chargerecordinfo", "ChargeDate", ChargerecordinfoTransfer.Transfer, () => ChargerecordinfoTransfer.DataTransferIsRun, "定时转移收费记录历史数据：");
        }

        [Fact]
        public void AllBatchesMoveAndNullColumnsStayNull()
        {
            // Uses a seq_1_to_1001 sequence table to insert 1001 rows that set only Crdtm, leaving
            // the other columns at their defaults. The one row left at six o'clock implies that
            // the first batch takes 1000 rows.
            Sql("insert into tc_usercrdtm(Crdtm) select now() - interval 100 day from seq_1_to_1001");

            UsercrdtmTransfer.Transfer();

            long left = SixOClock ? 1 : 0;
            // count(*) comes back as a long, so the expected values are longs too.
            Assert.Equal(left, Sql("select count(*) from tc_usercrdtm").Rows[0][0]);
            Assert.Equal(1001L - left, Sql("select count(*) from tc_usercrdtmhistory where CarCode is null and IsUpload is null").Rows[0][0]);
        }

        [Fact]
        public void FailedRowIsRolledBackAndLogged()
        {
            InsertRow("tc_usercrdtm", "Crdtm", 1, 100);
            // Puts the same row into history beforehand, so the transfer's copy of it fails and
            // the row must stay in the live table.
            Sql("insert into tc_usercrdtmhistory select * from tc_usercrdtm");

            UsercrdtmTransfer.Transfer();

            Assert.Equal(1L, Sql("select count(*) from tc_usercrdtm").Rows[0][0]);
            Assert.Contains("tc_usercrdtm数据转移失败", Log("Error"));
            Assert.False(UsercrdtmTransfer.DataTransferIsRun);
        }

        [Fact]
        public void Form1TimerTickMovesOldRowsOfBothTables()
        {
            InsertRow("tc_usercrdtm", "Crdtm", 1, 100);
            InsertRow("tc_chargerecordinfo", "ChargeDate", 1, 100);
            using (var form = new Form1())
            {
                // Reflection reaches the private timer and its protected OnTick, firing one tick
                // without waiting for the timer's interval.
                object timer = typeof(Form1).GetField("timer1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                timer.GetType().GetMethod("OnTick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(timer, new object[] { EventArgs.Empty });
            }
            string moved = "select (select count(*) from tc_usercrdtmhistory) + (select count(*) from tc_chargerecordinfohistory)";
            // The transfers finish after the tick returns, so the test polls for up to 100 × 100
            // ms = 10 s. It stops once two rows have moved and both run flags are false.
            for (int i = 0; i < 100 && !(Sql(moved).Rows[0][0].Equals(2L) && !UsercrdtmTransfer.DataTransferIsRun && !ChargerecordinfoTransfer.DataTransferIsRun); i++) Thread.Sleep(100);

            Assert.Equal(2L, Sql(moved).Rows[0][0]);
        }
    }
}
