/*
 * A plain entity for one row of the charge record table. QueryList fills it by matching column
 * names to these property names exactly. Value-type columns use nullable types, so SQL NULLs stay
 * null instead of becoming 0 or false.
 */
using System;

namespace ACS_Parking.Model
{
    /// <summary>
    /// tc_chargerecordinfo：收费记录
    /// </summary>
    public class tc_chargerecordinfo
    {
        public int? ChannelID { get; set; }
        public int? ChargeRuleID { get; set; }
        public string ChargeUserID { get; set; }
        public int? AmountType { get; set; }
        public string EmplyNo { get; set; }
        public string EmplyName { get; set; }
        public string CarCode { get; set; }
        public int? CarStyleid { get; set; }
        public string CarLabel { get; set; }
        public string CarColor { get; set; }
        public DateTime? InTime { get; set; }
        public DateTime? OutTime { get; set; }
        /// <summary>
        /// StopTime is a string, so ChangeType converts whatever the column holds into its text
        /// form.
        /// </summary>
        public string StopTime { get; set; }
        public decimal? RealChargeAmount { get; set; }
        public DateTime? ChargeDate { get; set; }
        public decimal? ReductionAmount { get; set; }
        public int? ReductionType { get; set; }
        public int? ChargeType { get; set; }
        public int? InRecordID { get; set; }
        public int? OutRecordID { get; set; }
        public string ReductionsName { get; set; }
        public string BarCodeNo { get; set; }
        public int? ParkingLotID { get; set; }
        public decimal? ChargeMoney { get; set; }
        public decimal? ChargeAmount { get; set; }
        public decimal? NotChargeAmount { get; set; }
        /// <summary>
        /// The bool? properties receive converted column values, and a numeric value such as a bit
        /// column's 1 or 0 converts to true when it is non-zero.
        /// </summary>
        public bool? IsCharge { get; set; }
        public int? ReliefHour { get; set; }
        public DateTime? LastOutTime { get; set; }
        public string ChargeSource { get; set; }
        public int? DeviceId { get; set; }
        public int? PayRecordId { get; set; }
        public bool? IsUpload { get; set; }
        public string Serial { get; set; }
        public int? CarType { get; set; }
        public string DeformityImage { get; set; }
        public bool? IsImageUpload { get; set; }
        public bool? IsReFund { get; set; }
        public string GUID { get; set; }
        public int? InvoiceType { get; set; }
        public int? InvoiceStatus { get; set; }
        /// <summary>
        /// RecordId is the only non-nullable property here: if the column is NULL or absent, it
        /// keeps the value 0.
        /// </summary>
        public int RecordId { get; set; }
    }
}
