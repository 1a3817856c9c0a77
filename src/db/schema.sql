-- Schema of the MES database (MariaDB, lower_case_table_names=1): one table per entity class
-- of src/dal (the class name less "Ex"), an auto-increment ID key and a column per property
-- (less the join aliases and report figures that only queries fill);
-- then the station test-data tables that SiteDataManager reads and SaveSiteData writes.

CREATE TABLE `Ate` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `Atetest` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BSN` TEXT NULL,
    `InternalCode` TEXT NULL,
    `ProductType` TEXT NULL,
    `LineName` TEXT NULL,
    `WorOrder` TEXT NULL,
    `IsPass` BOOLEAN NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `BaAssemblyLine` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL,
    `OrganizationID` INT NULL
);

CREATE TABLE `BaBarcodeField` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `TypeID` INT NULL
);

CREATE TABLE `BaBarcodeTemplate` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `TypeID` INT NULL,
    `TemplateCode` TEXT NULL,
    `TemplateName` TEXT NULL
);

CREATE TABLE `BaBarcodeType` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `TypeName` TEXT NULL,
    `TypeCode` TEXT NULL
);

CREATE TABLE `BaCustom` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL
);

CREATE TABLE `BaExSNAndInternal` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `SNCode` TEXT NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `BaInternalAndSNCode` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `SNCode` TEXT NULL,
    `CreateDate` TEXT NULL,
    `CreateUserID` INT NULL,
    `IDCode` TEXT NULL,
    `IDCode1` TEXT NULL,
    `IsOQCBad` BOOLEAN NULL,
    `ColorBoxPrintNum` INT NULL
);

CREATE TABLE `BaInternalCodePublish` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `ProviderCode` TEXT NULL,
    `PublishDate` TEXT NULL,
    `PublishUserID` INT NULL,
    `CreateDate` TEXT NULL,
    `WorOrder` TEXT NULL,
    `LineID` INT NULL
);

CREATE TABLE `BaMaterial` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MaterialCode` TEXT NULL,
    `MaterialName` TEXT NULL,
    `MaterialTypeID` INT NULL,
    `IsProduct` BOOLEAN NULL
);

CREATE TABLE `BaMaterialType` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PID` INT NULL,
    `TypeCode` TEXT NULL,
    `TypeName` TEXT NULL,
    `LevelCode` TEXT NULL,
    `LastLayerFlag` BOOLEAN NULL
);

CREATE TABLE `BaPalletCode` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PalletCode` TEXT NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `BaProductTemplate` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ProductId` INT NULL,
    `CustomAddr` INT NULL,
    `TemplateID` INT NULL
);

CREATE TABLE `BaProvider` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL
);

CREATE TABLE `BaSendPlace` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `IsDefault` BOOLEAN NULL
);

CREATE TABLE `BaShiftDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `GroupID` INT NULL,
    `ProcedureID` INT NULL,
    `EmployeeID` INT NULL,
    `ExpStartDate` TEXT NULL,
    `ExpEndDate` TEXT NULL
);

CREATE TABLE `BaShiftGroup` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `WorkCenterID` INT NULL,
    `LineID` INT NULL
);

CREATE TABLE `BaSnRule` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MaterialID` INT NULL,
    `PartA` TEXT NULL,
    `PartB` TEXT NULL,
    `SerialNoStart` TEXT NULL,
    `IsCreateID` BOOLEAN NULL
);

CREATE TABLE `BaTanapa` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MaterialID` INT NULL,
    `SendPlaceID` INT NULL
);

CREATE TABLE `BaWarehouse` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL
);

CREATE TABLE `BaWarehousePosition` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `WarehouseID` INT NULL,
    `PrintNum` INT NULL,
    `PrintUserID` INT NULL,
    `PrintDate` TEXT NULL
);

CREATE TABLE `baWorkDayPlanCopy` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Date` TEXT NULL,
    `IsWork` BOOLEAN NULL
);

CREATE TABLE `BaWorkDayPlan` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Date` TEXT NULL,
    `IsWork` BOOLEAN NULL
);

CREATE TABLE `BillMaterialInSotreDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BillMainID` INT NULL
);

CREATE TABLE `BillMaterialInSotre` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BillNo` TEXT NULL,
    `BillDate` TEXT NULL
);

CREATE TABLE `BillMaterialOutSotreDetial` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BillMainID` INT NULL,
    `MaterialCode` TEXT NULL,
    `Quantity` DECIMAL(18,4) NULL,
    `OutQuantity` DECIMAL(18,4) NULL
);

CREATE TABLE `BillMaterialOutSotre` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BillNo` TEXT NULL,
    `BillDate` TEXT NULL
);

CREATE TABLE `BoDeviceMaintainInfo` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MaintainTime` TEXT NULL
);

CREATE TABLE `BoProcedureDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `ShowField` TEXT NULL
);

CREATE TABLE `BoProcedure` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL
);

CREATE TABLE `BoRouting` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ProductID` INT NULL,
    `RoutingName` TEXT NULL,
    `IsDefault` BOOLEAN NULL
);

CREATE TABLE `BoRoutingProcedure` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `boRoutingID` INT NULL,
    `boProcedureID` INT NULL,
    `OrderNum` INT NULL,
    `WorkPartID` INT NULL,
    `LowerFPY` DECIMAL(18,4) NULL,
    `IsDataCollect` BOOLEAN NULL,
    `IsAutoReadLocalFile` BOOLEAN NULL,
    `StandardCapacity` DECIMAL(18,4) NULL,
    `Unit` TEXT NULL,
    `IsOutput` BOOLEAN NULL,
    `MaterialCode` TEXT NULL
);

CREATE TABLE `BoShifts` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `LineID` INT NULL,
    `OrderNum` INT NULL,
    `Name` TEXT NULL,
    `StartTime` TEXT NULL,
    `EndTime` TEXT NULL,
    `IsForbidden` BOOLEAN NULL,
    `TS` DATETIME NULL
);

CREATE TABLE `BoShiftsRestTime` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ShiftsID` INT NULL,
    `StartTime` TEXT NULL,
    `EndTime` TEXT NULL,
    `TS` DATETIME NULL
);

CREATE TABLE `BoStandardManHours` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ProductID` INT NULL,
    `LineID` INT NULL,
    `ManHours` DECIMAL(18,4) NULL
);

CREATE TABLE `BoWorkPart` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `RoutingProcedureID` INT NULL,
    `WorkPartCode` TEXT NULL,
    `WorkPartName` TEXT NULL
);

CREATE TABLE `ImpPlan` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyDate` TEXT NULL,
    `WorOrder` TEXT NULL,
    `MaterialCode` TEXT NULL,
    `Quantity` INT NULL
);

CREATE TABLE `OpAteTestDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `OpAteTestMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `OpDayCheckDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `CheckMainID` INT NULL
);

CREATE TABLE `OpDayCheckMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyLineID` INT NULL,
    `CheckDate` TEXT NULL
);

CREATE TABLE `OpExpetionDatetime` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `UserName` TEXT NULL,
    `CardCode` TEXT NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `OpPackageChild` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PackDetailID` INT NULL,
    `SNCode` TEXT NULL,
    `CreateDate` TEXT NULL,
    `IsOQCBad` BOOLEAN NULL
);

CREATE TABLE `OpPackageDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PackMainID` INT NULL,
    `BoxNumber` INT NULL,
    `ProductCount` INT NULL,
    `PalletCode` TEXT NULL,
    `BoxBarcode` TEXT NULL,
    `IsHasPrint` BOOLEAN NULL
);

CREATE TABLE `OpPackageMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyPlanDetailID` INT NULL,
    `ProductID` INT NULL,
    `ProductCode` TEXT NULL,
    `ProductName` TEXT NULL,
    `CustomID` INT NULL,
    `CustomName` TEXT NULL,
    `SendPlaceID` INT NULL,
    `SendPlaceName` TEXT NULL,
    `PlanQuantity` DECIMAL(18,4) NULL,
    `PerBoxQuantity` DECIMAL(18,4) NULL,
    `PackListNo` TEXT NULL
);

CREATE TABLE `OpPlanExecutChild` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `OpPlanExecutChildHH` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `OpPlanExecutDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PlanExecutMainID` INT NULL,
    `ProcedureID` INT NULL,
    `ProcedureCode` TEXT NULL,
    `ProcedureName` TEXT NULL,
    `OrderNum` INT NULL,
    `WorkPartID` INT NULL,
    `WorkPartCode` TEXT NULL,
    `WorkPartName` TEXT NULL,
    `LowerFPY` DECIMAL(18,4) NULL,
    `IsDataCollect` BOOLEAN NULL,
    `IsAutoReadLocalFile` BOOLEAN NULL,
    `IsPass` BOOLEAN NULL,
    `PassTime` TEXT NULL,
    `CheckResult` BOOLEAN NULL,
    `OperatorID` INT NULL,
    `OperatorDate` TEXT NULL,
    `IsRepair` BOOLEAN NULL,
    `RepairMarket` TEXT NULL,
    `ExtendOne` TEXT NULL,
    `ExtendTwo` TEXT NULL,
    `TS` DATETIME NULL,
    `F_IsFirstProcedure` INT NULL,
    `F_IsLastProcedure` INT NULL,
    `WorkQuantity` INT NULL
);

CREATE TABLE `OpPlanExecutDetailHH` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PlanExecutMainID` INT NULL,
    `ProcedureID` INT NULL,
    `ProcedureCode` TEXT NULL,
    `ProcedureName` TEXT NULL,
    `OrderNum` INT NULL,
    `WorkPartID` INT NULL,
    `WorkPartCode` TEXT NULL,
    `WorkPartName` TEXT NULL,
    `LowerFPY` DECIMAL(18,4) NULL,
    `IsDataCollect` BOOLEAN NULL,
    `IsAutoReadLocalFile` BOOLEAN NULL,
    `IsPass` BOOLEAN NULL,
    `PassTime` TEXT NULL,
    `CheckResult` BOOLEAN NULL,
    `OperatorID` INT NULL,
    `OperatorDate` TEXT NULL,
    `IsRepair` BOOLEAN NULL,
    `RepairMarket` TEXT NULL,
    `ExtendOne` TEXT NULL,
    `ExtendTwo` TEXT NULL,
    `TS` DATETIME NULL
);

CREATE TABLE `OpPlanExecutMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `AssemblyPlanDetailID` INT NULL,
    `RoutingID` INT NULL,
    `CreateUserID` INT NULL,
    `CreateDate` TEXT NULL,
    `IsCrossRepair` BOOLEAN NULL,
    `RepairTimes` INT NULL
);

CREATE TABLE `OpPlanExecutMainHH` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `AssemblyPlanDetailID` INT NULL,
    `RoutingID` INT NULL,
    `CreateUserID` INT NULL,
    `CreateDate` TEXT NULL,
    `IsCrossRepair` BOOLEAN NULL,
    `RepairTimes` INT NULL
);

CREATE TABLE `OpProductWeight` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `SNCode` TEXT NULL,
    `Weight` DECIMAL(18,4) NULL,
    `IsPass` BOOLEAN NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `OpUserCardAuidt` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyDate` TEXT NULL,
    `AssemblyLineID` INT NULL
);

CREATE TABLE `OpUserCardInput` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyDate` TEXT NULL,
    `AssemblyLineID` INT NULL
);

CREATE TABLE `OqcCheckResult` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyPlanDetailID` INT NULL,
    `WorOrder` TEXT NULL,
    `MaterialCode` TEXT NULL,
    `AssemblyLineName` TEXT NULL,
    `CheckQuantity` INT NULL,
    `OkQuantity` INT NULL,
    `NgQuantity` INT NULL,
    `PassRate` DECIMAL(18,4) NULL
);

CREATE TABLE `plAssemblyExpect` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyLineID` INT NULL,
    `AssemblyLineCode` TEXT NULL,
    `AssemblyLineName` TEXT NULL,
    `ListNo` TEXT NULL,
    `WorOrder` TEXT NULL,
    `MaterialID` INT NULL,
    `MaterialCode` TEXT NULL,
    `MaterialName` TEXT NULL,
    `Quantity` INT NULL,
    `OnlineQty` INT NULL,
    `FinishQty` INT NULL,
    `StandardManHours` DECIMAL(18,4) NULL,
    `ExpectStartDate` TEXT NULL,
    `ExpectEndDate` TEXT NULL,
    `CustomerOrder` TEXT NULL,
    `DeliveryDate` TEXT NULL,
    `CustomerCode` TEXT NULL,
    `CustomerName` TEXT NULL,
    `SendPlaceID` INT NULL,
    `SendPlaceCode` TEXT NULL,
    `SendPlaceName` TEXT NULL,
    `AssemblyDate` TEXT NULL
);

CREATE TABLE `plAssemblyManHours` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyLineID` INT NULL,
    `AssemblyLineCode` TEXT NULL,
    `AssemblyLineName` TEXT NULL,
    `ListNo` TEXT NULL,
    `WorOrder` TEXT NULL,
    `MaterialID` INT NULL,
    `MaterialCode` TEXT NULL,
    `MaterialName` TEXT NULL,
    `Quantity` INT NULL,
    `OnlineQty` INT NULL,
    `FinishQty` INT NULL,
    `StandardManHours` DECIMAL(18,4) NULL,
    `RealStartDate` TEXT NULL,
    `RealEndDate` TEXT NULL,
    `RealWorkHours` DECIMAL(18,4) NULL,
    `RealManHours` DECIMAL(18,4) NULL,
    `CustomerOrder` TEXT NULL,
    `DeliveryDate` TEXT NULL,
    `CustomerCode` TEXT NULL,
    `CustomerName` TEXT NULL,
    `SendPlaceID` INT NULL,
    `SendPlaceCode` TEXT NULL,
    `SendPlaceName` TEXT NULL,
    `AssemblyDate` TEXT NULL
);

CREATE TABLE `PlAssemblyPlanDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyPlanID` INT NULL,
    `AssemblyDate` TEXT NULL,
    `AssemblyLineID` INT NULL,
    `MaterialID` INT NULL,
    `MaterialCode` TEXT NULL,
    `Quantity` INT NULL,
    `WorOrder` TEXT NULL,
    `CustomerID` INT NULL,
    `SendPlaceID` INT NULL,
    `ListNo` TEXT NULL,
    `CustomerOrder` TEXT NULL,
    `DeliveryDate` TEXT NULL,
    `CustomerCode` TEXT NULL,
    `CustomerName` TEXT NULL,
    `SendPlaceCode` TEXT NULL,
    `SendPlaceName` TEXT NULL,
    `WorOrderType` TEXT NULL,
    `IsLock` BOOLEAN NULL,
    `RealStartDate` TEXT NULL
);

CREATE TABLE `PlAssemblyPlan` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyDate` TEXT NULL,
    `AssemblyLineID` INT NULL,
    `AssemblyLineName` TEXT NULL,
    `Vision` TEXT NULL
);

CREATE TABLE `QlBadAcquisition` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `ProcedureID` INT NULL,
    `ProcedureCode` TEXT NULL,
    `ProcedureName` TEXT NULL,
    `WorkPartID` INT NULL,
    `WorkPartName` TEXT NULL,
    `FirstPoor` INT NULL,
    `SecondPoor` INT NULL,
    `IsRepair` BOOLEAN NULL,
    `CreateUserID` INT NULL,
    `CreateDate` TEXT NULL,
    `PoorReason` TEXT NULL,
    `RepairTime` TEXT NULL
);

CREATE TABLE `QlBadRegister` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `RecordDate` TEXT NULL,
    `MaterialCode` TEXT NULL,
    `LotNumber` TEXT NULL
);

CREATE TABLE `QlCheckMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PalletCode` TEXT NULL,
    `AssemblyPlanDetailID` INT NULL,
    `WorOrder` TEXT NULL,
    `MaterialCode` TEXT NULL,
    `MaterialName` TEXT NULL,
    `AssemblyLineName` TEXT NULL,
    `Quantity` INT NULL,
    `CreateDate` TEXT NULL,
    `IsComit` BOOLEAN NULL,
    `Item1` TEXT NULL
);

CREATE TABLE `QlCheckPar` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MainID` INT NULL,
    `InternalCode` TEXT NULL,
    `SNCode` TEXT NULL,
    `IsCheckOk` BOOLEAN NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `QlFullBoardDetail` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `MainID` INT NULL
);

CREATE TABLE `QlFullBoardMain` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `RecordDate` TEXT NULL,
    `FacNumber` TEXT NULL,
    `LevelCode` TEXT NULL,
    `CardNo` TEXT NULL,
    `CustomNumber` TEXT NULL,
    `OrderNo` TEXT NULL,
    `Yield` TEXT NULL
);

CREATE TABLE `QlRepairRegistration` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `SyConfigItem` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL
);

CREATE TABLE `SyConfigPar` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ItemID` INT NULL,
    `ParaCode` TEXT NULL,
    `OrderID` INT NULL
);

CREATE TABLE `SyDZKBFreshTime` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FreshTime` INT NULL
);

CREATE TABLE `SyFavorite` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `UserID` INT NULL,
    `FormID` INT NULL,
    `OrderNumber` INT NULL,
    `IsHomePage` BOOLEAN NULL
);

CREATE TABLE `SyFormColumn` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL,
    `IsGrid` BOOLEAN NULL,
    `GridID` INT NULL,
    `OrderNumber` INT NULL
);

CREATE TABLE `SyFormColumnValidator` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormColumnID` INT NULL,
    `OrderNumber` INT NULL
);

CREATE TABLE `SyFormEditTree` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL
);

CREATE TABLE `SyForm` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `ModelID` INT NULL,
    `SerialNumber` INT NULL,
    `FunCode` TEXT NULL,
    `IsForbidden` BOOLEAN NULL,
    `IsSystemAdminOnly` BOOLEAN NULL,
    `IsEveryone` BOOLEAN NULL
);

CREATE TABLE `SyFormFilterItem` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL,
    `OrderNumber` INT NULL
);

CREATE TABLE `SyFormFilterPanel` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL
);

CREATE TABLE `SyFormFun` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FunID` INT NULL,
    `FormID` INT NULL,
    `GridID` INT NULL,
    `Text` TEXT NULL,
    `ImageName` TEXT NULL,
    `FunCode` TEXT NULL,
    `IsAuthorzation` BOOLEAN NULL
);

CREATE TABLE `SyFormGrid` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL,
    `GridID` INT NULL
);

CREATE TABLE `SyFormLocalMethod` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL,
    `GridID` INT NULL
);

CREATE TABLE `SyFormQueryTree` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL
);

CREATE TABLE `SyFormServiceMethod` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FormID` INT NULL,
    `GridID` INT NULL
);

CREATE TABLE `SyFun` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Text` TEXT NULL,
    `ImageName` TEXT NULL,
    `FunCode` TEXT NULL,
    `GroupOrder` INT NULL,
    `SerialNumber` INT NULL
);

CREATE TABLE `SyFunTable` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FunCode` TEXT NULL,
    `Description` TEXT NULL
);

CREATE TABLE `SyHelp` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `SyModel` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `SyOrganization` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `PID` INT NULL,
    `DepartCode` TEXT NULL,
    `DepartName` TEXT NULL,
    `LevelCode` TEXT NULL,
    `LastLayerFlag` BOOLEAN NULL
);

CREATE TABLE `SyQPoor` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL,
    `Layer` INT NULL,
    `PID` INT NULL
);

CREATE TABLE `SyRPoor` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `Code` TEXT NULL,
    `Name` TEXT NULL,
    `Layer` INT NULL,
    `PID` INT NULL
);

CREATE TABLE `SyUserAuthorization` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `UserID` INT NULL,
    `FunCode` TEXT NULL
);

CREATE TABLE `SyUser` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `LoginID` TEXT NULL,
    `Password` TEXT NULL,
    `UserName` TEXT NULL,
    `OrganizationID` INT NULL,
    `IsAdmin` BOOLEAN NULL,
    `IsFreezed` BOOLEAN NULL
);

CREATE TABLE `SyUserLog` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `FunCode` TEXT NULL,
    `TS` DATETIME NULL
);

CREATE TABLE `Temp_Show` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `SNCode` TEXT NULL,
    `InfoName` TEXT NULL,
    `InfoValue` TEXT NULL,
    `Time` TEXT NULL,
    `Procedure` TEXT NULL,
    `Part` TEXT NULL,
    `Pass` TEXT NULL,
    `Optr` TEXT NULL,
    `Repair` TEXT NULL,
    `_Bad_Type` TEXT NULL,
    `_Bad_YY` TEXT NULL,
    `_Bad_GX` TEXT NULL,
    `_Bad_GW` TEXT NULL,
    `_Bad_Opt` TEXT NULL,
    `_Bad_Time` TEXT NULL,
    `_Bad_Memo` TEXT NULL,
    `_Rep_Result` TEXT NULL,
    `_Rep_RepTimes` TEXT NULL,
    `_Rep_Procedure` TEXT NULL,
    `_Rep_Procedure1` TEXT NULL,
    `_Rep_UnRepair` TEXT NULL,
    `_Rep_Optr` TEXT NULL,
    `_Rep_Time` TEXT NULL,
    `_Pack_Time` TEXT NULL,
    `_Pack_PalletCode` TEXT NULL,
    `_Pack_BoxCode` TEXT NULL,
    `_Pack_BoxBarCode` TEXT NULL,
    `_Pack_ProductName` TEXT NULL,
    `_Pack_ProductCode` TEXT NULL,
    `_Pack_CustomName` TEXT NULL,
    `_Pack_SendPlace` TEXT NULL,
    `_Pack_PlanQuantity` TEXT NULL,
    `_Pack_WorOrder` TEXT NULL,
    `_Pack_Line` TEXT NULL
);

CREATE TABLE `ViLablePrint` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `AssemblyPlanDetailID` INT NULL,
    `WorOrder` TEXT NULL,
    `ProductCode` TEXT NULL,
    `ProductName` TEXT NULL,
    `CustomName` TEXT NULL,
    `SendPlaceName` TEXT NULL,
    `PackListNo` TEXT NULL,
    `BoxNumber` INT NULL,
    `BoxBarcode` TEXT NULL,
    `PalletCode` TEXT NULL,
    `SNCode` TEXT NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `WmBarcodeInfo` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BarCodeInfo` TEXT NULL,
    `OrderNo` TEXT NULL,
    `MaterialCode` TEXT NULL,
    `MaterialName` TEXT NULL,
    `Quantity` DECIMAL(18,4) NULL,
    `WarehouseID` INT NULL,
    `StatusID` INT NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `WmBarcodeInStock` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `WmBarcodeMovePosition` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `WmBarcodeOnShelf` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE `WmBarcodeOutStock` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `BillDetailID` INT NULL,
    `BarCodeInfo` TEXT NULL,
    `Quantity` DECIMAL(18,4) NULL,
    `CreateDate` TEXT NULL
);

CREATE TABLE `WorkRouting` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `InternalCode` TEXT NULL,
    `AssemblyPlanDetailID` INT NULL,
    `ProcedureID` INT NULL,
    `ProcedureCode` TEXT NULL,
    `ProcedureName` TEXT NULL,
    `OrderNum` INT NULL,
    `WorkPartID` INT NULL,
    `WorkPartCode` TEXT NULL,
    `WorkPartName` TEXT NULL,
    `RepairMarket` TEXT NULL,
    `ExtendOne` TEXT NULL,
    `ExtendTwo` TEXT NULL,
    `IsPass` BOOLEAN NULL,
    `PassTime` TEXT NULL,
    `CheckResult` BOOLEAN NULL,
    `OperatorID` INT NULL,
    `OperatorDate` TEXT NULL,
    `IsRepair` BOOLEAN NULL,
    `IsUsed` BOOLEAN NULL
);

CREATE TABLE `sdFuDongLiang` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdZiDongSuoNuoSi` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdDianXingNengCeShi` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdQiMiCeShi` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdCaBaLiCeShi` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdQiMiCeShiDCD` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdJueYuanNaiYaCeShi` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdAtlas` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);

CREATE TABLE `sdSGZJ` (
    `ID` INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    `F1` TEXT NULL,
    `F2` TEXT NULL,
    `F3` TEXT NULL,
    `F4` TEXT NULL,
    `F5` TEXT NULL,
    `F6` TEXT NULL,
    `F7` TEXT NULL,
    `F8` TEXT NULL,
    `F9` TEXT NULL,
    `F10` TEXT NULL,
    `F11` TEXT NULL,
    `F12` TEXT NULL,
    `F13` TEXT NULL,
    `F14` TEXT NULL,
    `F15` TEXT NULL,
    `F16` TEXT NULL,
    `F17` TEXT NULL,
    `F18` TEXT NULL,
    `F19` TEXT NULL,
    `F20` TEXT NULL,
    `F21` TEXT NULL,
    `F22` TEXT NULL,
    `F23` TEXT NULL,
    `F24` TEXT NULL,
    `F25` TEXT NULL,
    `F26` TEXT NULL,
    `F27` TEXT NULL,
    `F28` TEXT NULL,
    `F29` TEXT NULL,
    `F30` TEXT NULL,
    `F31` TEXT NULL,
    `F32` TEXT NULL,
    `F33` TEXT NULL,
    `F34` TEXT NULL,
    `F35` TEXT NULL,
    `F36` TEXT NULL,
    `F37` TEXT NULL,
    `F38` TEXT NULL,
    `F39` TEXT NULL,
    `F40` TEXT NULL,
    `F41` TEXT NULL,
    `F42` TEXT NULL,
    `F43` TEXT NULL,
    `F44` TEXT NULL,
    `F45` TEXT NULL,
    `F46` TEXT NULL,
    `F47` TEXT NULL,
    `F48` TEXT NULL,
    `F49` TEXT NULL,
    `F50` TEXT NULL
);
