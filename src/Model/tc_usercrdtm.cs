/*
 * A plain entity for one entry or exit row. QueryList fills it by exact name matching between
 * columns and properties. The nullable value types and the strings keep SQL NULL as null.
 */
using System;

namespace ACS_Parking.Model
{
    /// <summary>
    /// tc_usercrdtm：进出记录
    /// </summary>
    public class tc_usercrdtm
    {
        public string UserName { get; set; }
        public string CarCode { get; set; }
        public int? ChargeRuleID { get; set; }
        public string CarLabel { get; set; }
        public string CarColor { get; set; }
        public int? CarStyleid { get; set; }
        public int? InOrOut { get; set; }
        public DateTime? Crdtm { get; set; }
        public int? ChannelID { get; set; }
        public string ImagePath { get; set; }
        public int? InRecordID { get; set; }
        public string OldCarCode { get; set; }
        public int? ParkingLotID { get; set; }
        public string CarCode2 { get; set; }
        public int? CarType { get; set; }
        public string GUID { get; set; }
        public int? Vehicle_Type { get; set; }
        public string Vehicle_Color { get; set; }
        public string Plate_Color { get; set; }
        public string CarBrand { get; set; }
        public string Reliability { get; set; }
        public bool? IsUpload { get; set; }
        public string Serial { get; set; }
        public bool? IsUploadImage { get; set; }
        /// <summary>
        /// RecordID is not nullable, so a NULL or missing column leaves it at 0.
        /// </summary>
        public int RecordID { get; set; }
    }
}
