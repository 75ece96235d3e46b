-- 停车场数据库 parking：进出记录、收费记录及其历史表

CREATE TABLE IF NOT EXISTS `tc_usercrdtm` (
  `UserName` varchar(20) DEFAULT NULL,
  `CarCode` varchar(50) DEFAULT NULL,
  `ChargeRuleID` int(11) DEFAULT NULL,
  `CarLabel` varchar(20) DEFAULT NULL,
  `CarColor` varchar(20) DEFAULT NULL,
  `CarStyleid` int(11) DEFAULT NULL,
  `InOrOut` int(11) DEFAULT NULL,
  `Crdtm` datetime DEFAULT NULL,
  `ChannelID` int(11) DEFAULT NULL,
  `ImagePath` varchar(200) DEFAULT NULL,
  `InRecordID` int(11) DEFAULT NULL,
  `OldCarCode` varchar(50) DEFAULT NULL,
  `ParkingLotID` int(11) DEFAULT NULL,
  `CarCode2` varchar(50) DEFAULT NULL,
  `CarType` int(11) DEFAULT NULL,
  `GUID` varchar(64) DEFAULT NULL,
  `Vehicle_Type` int(11) DEFAULT NULL,
  `Vehicle_Color` varchar(20) DEFAULT NULL,
  `Plate_Color` varchar(20) DEFAULT NULL,
  `CarBrand` varchar(50) DEFAULT NULL,
  `Reliability` varchar(100) DEFAULT NULL,
  `IsUpload` bit(1) DEFAULT NULL,
  `Serial` varchar(20) DEFAULT NULL,
  `IsUploadImage` bit(1) DEFAULT NULL,
  `RecordID` int(11) NOT NULL auto_increment,
  PRIMARY KEY (`RecordID`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- 历史表：同结构，RecordID 原样复制，不自增
CREATE TABLE IF NOT EXISTS `tc_usercrdtmhistory` LIKE `tc_usercrdtm`;
ALTER TABLE `tc_usercrdtmhistory` MODIFY `RecordID` int(11) NOT NULL;

CREATE TABLE IF NOT EXISTS `tc_chargerecordinfo` (
  `ChannelID` int(11) DEFAULT NULL,
  `ChargeRuleID` int(11) DEFAULT NULL,
  `ChargeUserID` varchar(100) DEFAULT NULL,
  `AmountType` int(11) DEFAULT NULL,
  `EmplyNo` varchar(20) DEFAULT NULL,
  `EmplyName` varchar(20) DEFAULT NULL,
  `CarCode` varchar(50) DEFAULT NULL,
  `CarStyleid` int(11) DEFAULT NULL,
  `CarLabel` varchar(20) DEFAULT NULL,
  `CarColor` varchar(20) DEFAULT NULL,
  `InTime` datetime DEFAULT NULL,
  `OutTime` datetime DEFAULT NULL,
  `StopTime` varchar(20) DEFAULT NULL,
  `RealChargeAmount` decimal(8,2) DEFAULT NULL,
  `ChargeDate` datetime DEFAULT NULL,
  `ReductionAmount` decimal(8,2) DEFAULT NULL,
  `ReductionType` int(11) DEFAULT NULL,
  `ChargeType` int(11) DEFAULT NULL,
  `InRecordID` int(11) DEFAULT NULL,
  `OutRecordID` int(11) DEFAULT NULL,
  `ReductionsName` varchar(200) DEFAULT NULL,
  `BarCodeNo` varchar(20) DEFAULT NULL,
  `ParkingLotID` int(11) DEFAULT NULL,
  `ChargeMoney` decimal(8,2) DEFAULT NULL,
  `ChargeAmount` decimal(8,2) DEFAULT NULL,
  `NotChargeAmount` decimal(8,2) DEFAULT NULL,
  `IsCharge` bit(1) DEFAULT NULL,
  `ReliefHour` int(11) DEFAULT NULL,
  `LastOutTime` datetime DEFAULT NULL,
  `ChargeSource` varchar(10) DEFAULT NULL,
  `DeviceId` int(11) DEFAULT NULL,
  `PayRecordId` int(11) DEFAULT NULL,
  `IsUpload` bit(1) DEFAULT NULL,
  `Serial` varchar(20) DEFAULT NULL,
  `CarType` int(11) DEFAULT NULL,
  `DeformityImage` varchar(1000) DEFAULT NULL,
  `IsImageUpload` bit(1) DEFAULT NULL,
  `IsReFund` bit(1) DEFAULT NULL,
  `GUID` varchar(100) DEFAULT NULL,
  `InvoiceType` int(11) DEFAULT NULL,
  `InvoiceStatus` int(11) DEFAULT NULL,
  `RecordId` int(11) NOT NULL auto_increment,
  PRIMARY KEY (`RecordId`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- 历史表：同结构，RecordId 原样复制，不自增
CREATE TABLE IF NOT EXISTS `tc_chargerecordinfohistory` LIKE `tc_chargerecordinfo`;
ALTER TABLE `tc_chargerecordinfohistory` MODIFY `RecordId` int(11) NOT NULL;