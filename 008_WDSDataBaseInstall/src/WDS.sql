-- WDS 数据库脚本：表、初始数据、存储过程（MariaDB 代替 SQL Server 2000）
-- 安装程序在 Lorlanix 数据库中执行本脚本。存储过程的参数个数与顺序同调用者一致，
-- 0 表示不过滤（CCommonDeclare.UndefineNumber）。
SET NAMES utf8mb4;

-- ====================================================================
-- 用户系统 (004)
-- ====================================================================
CREATE TABLE U_UserStatus (
	UserStatusID int NOT NULL PRIMARY KEY,
	UserStatusName varchar(20) NOT NULL
);
INSERT INTO U_UserStatus VALUES (1, '活动'), (2, '冻结');

CREATE TABLE U_User (
	UserID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	LoginName varchar(50) NOT NULL,
	LoginPassword varchar(40) NOT NULL DEFAULT '',
	UserName varchar(50) NOT NULL DEFAULT '',
	SubName varchar(50) NULL,
	Email varchar(100) NULL,
	Mobile varchar(20) NULL,
	UserStatusID int NOT NULL DEFAULT 1
);
-- admin 的密码为 1234（SHA1），PDA 上用数字键盘输入
INSERT INTO U_User (UserID, LoginName, LoginPassword, UserName, UserStatusID)
	VALUES (1, 'admin', '7110EDA4D09E062AA5E4A390B0A572AC0D2C0220', '系统管理员', 1);

CREATE TABLE U_Role (
	RoleID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	RoleName varchar(50) NOT NULL
);
INSERT INTO U_Role VALUES (1, '系统管理员');

CREATE TABLE U_UserRole (
	UserID int NOT NULL,
	RoleID int NOT NULL,
	PRIMARY KEY (UserID, RoleID)
);
INSERT INTO U_UserRole VALUES (1, 1);

-- enumResource / enumOperation 的取值
CREATE TABLE U_Resource (
	ResourceID int NOT NULL PRIMARY KEY,
	ResourceName varchar(20) NOT NULL
);
INSERT INTO U_Resource VALUES (1, '用户'), (2, '菜肴类别'), (3, '菜肴'), (4, '台位'),
	(5, '点单'), (6, '结账'), (7, '系统'), (8, '报表');

CREATE TABLE U_Operation (
	OperationID int NOT NULL PRIMARY KEY,
	OperationName varchar(20) NOT NULL
);
INSERT INTO U_Operation VALUES (1, '增加'), (2, '修改'), (3, '删除'), (4, '查看');

CREATE TABLE U_Privilege (
	PrivilegeID int NOT NULL PRIMARY KEY,
	OperationID int NOT NULL,
	ResourceID int NOT NULL,
	UNIQUE (OperationID, ResourceID)
);
INSERT INTO U_Privilege SELECT (r.ResourceID - 1) * 4 + o.OperationID, o.OperationID, r.ResourceID
	FROM U_Resource r CROSS JOIN U_Operation o;

CREATE TABLE U_RolePrivilege (
	RoleID int NOT NULL,
	PrivilegeID int NOT NULL,
	PRIMARY KEY (RoleID, PrivilegeID)
);
INSERT INTO U_RolePrivilege SELECT 1, PrivilegeID FROM U_Privilege;

CREATE TABLE U_Organize (
	OrganizeID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	OrganizeName varchar(50) NOT NULL,
	ParentID int NOT NULL DEFAULT 0
);
INSERT INTO U_Organize VALUES (1, '总店', 0);

CREATE TABLE U_UserOrganizeGrade (
	UserOrganizeGradeID int NOT NULL PRIMARY KEY,
	UserOrganizeGradeName varchar(20) NOT NULL
);
INSERT INTO U_UserOrganizeGrade VALUES (1, '领导'), (2, '员工');

CREATE TABLE U_OrganizeUser (
	OrganizeID int NOT NULL,
	UserID int NOT NULL,
	UserOrganizeGradeID int NOT NULL DEFAULT 2,
	Visible tinyint(1) NOT NULL DEFAULT 1,
	PRIMARY KEY (OrganizeID, UserID)
);
INSERT INTO U_OrganizeUser VALUES (1, 1, 1, 1);

CREATE TABLE U_UserIP (
	UserIPID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	IP varchar(15) NOT NULL
);

DELIMITER ;;

CREATE PROCEDURE U_UserInsert(pLoginName varchar(50), pLoginPassword varchar(40), pUserName varchar(50),
	pSubName varchar(50), pEmail varchar(100), pMobile varchar(20), pUserStatusID int)
BEGIN
	-- 未指定状态 (0) 的新用户为活动状态
	INSERT INTO U_User (LoginName, LoginPassword, UserName, SubName, Email, Mobile, UserStatusID)
		VALUES (pLoginName, IFNULL(pLoginPassword, ''), IFNULL(pUserName, ''), pSubName, pEmail, pMobile,
			IF(IFNULL(pUserStatusID, 0) = 0, 1, pUserStatusID));
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE U_UserUpdate(pUserID int, pLoginName varchar(50), pUserName varchar(50), pSubName varchar(50),
	pMobile varchar(20), pEmail varchar(100))
BEGIN
	UPDATE U_User SET LoginName = pLoginName, UserName = IFNULL(pUserName, ''), SubName = pSubName,
		Mobile = pMobile, Email = pEmail
		WHERE UserID = pUserID;
END;;

CREATE PROCEDURE U_UserDelete(pUserID int)
BEGIN
	DELETE FROM U_User WHERE UserID = pUserID;
END;;

CREATE PROCEDURE U_UserSelect(pUserID int)
BEGIN
	SELECT u.UserID, u.LoginName, u.LoginPassword, u.UserName, u.SubName, u.Email, u.Mobile,
		u.UserStatusID, s.UserStatusName
		FROM U_User u LEFT JOIN U_UserStatus s ON s.UserStatusID = u.UserStatusID
		WHERE pUserID = 0 OR u.UserID = pUserID
		ORDER BY u.UserID;
END;;

CREATE PROCEDURE U_PasswordUpdate(pUserID int, pLoginPassword varchar(40))
BEGIN
	UPDATE U_User SET LoginPassword = IFNULL(pLoginPassword, '') WHERE UserID = pUserID;
END;;

CREATE PROCEDURE U_UserStatusUpdate(pUserID int, pUserStatusID int)
BEGIN
	UPDATE U_User SET UserStatusID = pUserStatusID WHERE UserID = pUserID;
END;;

-- 只在已登记的 IP 数少于 pMaxCount 时增加
CREATE PROCEDURE U_UserIPInsert(pIP varchar(15), pMaxCount int)
BEGIN
	INSERT INTO U_UserIP (IP) SELECT pIP FROM DUAL WHERE (SELECT COUNT(*) FROM U_UserIP) < pMaxCount;
END;;

CREATE PROCEDURE U_UserIPDelete(pUserIPID int)
BEGIN
	DELETE FROM U_UserIP WHERE UserIPID = pUserIPID;
END;;

CREATE PROCEDURE U_RoleSelect(pRoleID int)
BEGIN
	SELECT RoleID, RoleName FROM U_Role WHERE pRoleID = 0 OR RoleID = pRoleID ORDER BY RoleID;
END;;

CREATE PROCEDURE U_UserRoleSelect(pUserID int, pRoleID int)
BEGIN
	SELECT ur.UserID, ur.RoleID, r.RoleName
		FROM U_UserRole ur JOIN U_Role r ON r.RoleID = ur.RoleID
		WHERE (pUserID = 0 OR ur.UserID = pUserID) AND (pRoleID = 0 OR ur.RoleID = pRoleID);
END;;

CREATE PROCEDURE U_UserRoleInsert(pUserID int, pRoleID int)
BEGIN
	INSERT IGNORE INTO U_UserRole (UserID, RoleID) VALUES (pUserID, pRoleID);
END;;

-- 角色为 0 时删除该用户的全部角色
CREATE PROCEDURE U_UserRoleDelete(pUserID int, pRoleID int)
BEGIN
	DELETE FROM U_UserRole WHERE UserID = pUserID AND (pRoleID = 0 OR RoleID = pRoleID);
END;;

CREATE PROCEDURE U_PrivilegeSelect(pPrivilegeID int)
BEGIN
	SELECT PrivilegeID, OperationID, ResourceID FROM U_Privilege
		WHERE pPrivilegeID = 0 OR PrivilegeID = pPrivilegeID;
END;;

-- 有记录即有权限；权限 0 不存在，没有记录
CREATE PROCEDURE U_UserPrivilegeSelect(pUserID int, pPrivilegeID int)
BEGIN
	SELECT DISTINCT ur.UserID, rp.PrivilegeID
		FROM U_UserRole ur JOIN U_RolePrivilege rp ON rp.RoleID = ur.RoleID
		WHERE ur.UserID = pUserID AND rp.PrivilegeID = pPrivilegeID;
END;;

CREATE PROCEDURE U_OrganizeSelect(pOrganizeID int, pParentID int)
BEGIN
	SELECT OrganizeID, OrganizeName, ParentID FROM U_Organize
		WHERE (pOrganizeID = 0 OR OrganizeID = pOrganizeID) AND (pParentID = 0 OR ParentID = pParentID)
		ORDER BY OrganizeID;
END;;

CREATE PROCEDURE U_OrganizeInsert(pOrganizeName varchar(50), pParentID int)
BEGIN
	INSERT INTO U_Organize (OrganizeName, ParentID) VALUES (pOrganizeName, IFNULL(pParentID, 0));
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE U_OrganizeUpdate(pOrganizeID int, pOrganizeName varchar(50), pParentID int)
BEGIN
	UPDATE U_Organize SET OrganizeName = pOrganizeName, ParentID = IFNULL(pParentID, 0)
		WHERE OrganizeID = pOrganizeID;
END;;

CREATE PROCEDURE U_OrganizeDelete(pOrganizeID int)
BEGIN
	DELETE FROM U_OrganizeUser WHERE OrganizeID = pOrganizeID;
	UPDATE U_Organize SET ParentID = 0 WHERE ParentID = pOrganizeID;
	DELETE FROM U_Organize WHERE OrganizeID = pOrganizeID;
END;;

CREATE PROCEDURE U_OrganizeUserSelect(pUserID int, pOrganizeID int)
BEGIN
	SELECT ou.OrganizeID, o.OrganizeName, ou.UserID, ou.UserOrganizeGradeID, ou.Visible
		FROM U_OrganizeUser ou JOIN U_Organize o ON o.OrganizeID = ou.OrganizeID
		WHERE (pUserID = 0 OR ou.UserID = pUserID) AND (pOrganizeID = 0 OR ou.OrganizeID = pOrganizeID);
END;;

CREATE PROCEDURE U_OrganizeUserInsert(pOrganizeID int, pUserID int, pUserOrganizeGradeID int)
BEGIN
	INSERT IGNORE INTO U_OrganizeUser (OrganizeID, UserID, UserOrganizeGradeID)
		VALUES (pOrganizeID, pUserID, pUserOrganizeGradeID);
END;;

-- 部门为 0 时把用户从全部部门删除
CREATE PROCEDURE U_OrganizeUserDelete(pUserID int, pOrganizeID int)
BEGIN
	DELETE FROM U_OrganizeUser WHERE UserID = pUserID AND (pOrganizeID = 0 OR OrganizeID = pOrganizeID);
END;;

CREATE PROCEDURE U_UserOrganizeGradeSelect(pUserOrganizeGradeID int)
BEGIN
	SELECT UserOrganizeGradeID, UserOrganizeGradeName FROM U_UserOrganizeGrade
		WHERE pUserOrganizeGradeID = 0 OR UserOrganizeGradeID = pUserOrganizeGradeID;
END;;

DELIMITER ;

-- ====================================================================
-- 区域、台位 (009 CTableDataAccess)
-- ====================================================================
CREATE TABLE Area (
	AreaID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	AreaName varchar(50) NOT NULL,
	UserArea tinyint(1) NOT NULL DEFAULT 1
);
INSERT INTO Area VALUES (1, '大厅', 1), (2, '包厢区', 1);

CREATE TABLE TableType (
	TableTypeID int NOT NULL PRIMARY KEY,
	TableTypeName varchar(20) NOT NULL
);
INSERT INTO TableType VALUES (1, '大厅'), (2, '包厢');

CREATE TABLE TableStatus (
	TableStatusID int NOT NULL PRIMARY KEY,
	TableStatusName varchar(20) NOT NULL
);
INSERT INTO TableStatus VALUES (1, '空闲'), (2, '预订'), (3, '就餐');

CREATE TABLE Tables (
	TableID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	TableName varchar(50) NOT NULL,
	PersonLimit int NOT NULL DEFAULT 0,
	TableTypeID int NOT NULL DEFAULT 1,
	TableStatusID int NOT NULL DEFAULT 1,
	AreaID int NOT NULL,
	CurrentOrderID int NOT NULL DEFAULT 0
);
INSERT INTO Tables (TableID, TableName, PersonLimit, TableTypeID, AreaID) VALUES
	(1, '101', 4, 1, 1), (2, '102', 4, 1, 1), (3, '103', 6, 1, 1), (4, '104', 8, 1, 1),
	(5, '牡丹厅', 10, 2, 2), (6, '芙蓉厅', 12, 2, 2);

-- ====================================================================
-- 菜肴类别、菜肴 (009 CDishClassDataAccess, CDishDataAccess)
-- ====================================================================
CREATE TABLE Balance (
	BalanceID int NOT NULL PRIMARY KEY,
	BalanceName varchar(20) NOT NULL
);
INSERT INTO Balance VALUES (1, '酒水'), (2, '厨房');

-- 顶层类别的 ParentID 为 -1 (CCommonDeclare.TopClass)
CREATE TABLE DishClass (
	DishClassID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	DishClassName varchar(50) NOT NULL,
	ParentID int NOT NULL DEFAULT -1,
	Abate int NOT NULL DEFAULT 0,
	BalanceID int NOT NULL DEFAULT 2
);
INSERT INTO DishClass VALUES (1, '热菜', -1, 1, 2), (2, '川菜', 1, 1, 2), (3, '酒水', -1, 0, 1), (4, '啤酒', 3, 0, 1);

CREATE TABLE DishUnit (
	DishUnitID int NOT NULL PRIMARY KEY,
	DishUnitName varchar(10) NOT NULL
);
INSERT INTO DishUnit VALUES (1, '份'), (2, '例'), (3, '盘'), (4, '只'), (5, '斤'), (6, '瓶'), (7, '杯'), (8, '位');

CREATE TABLE DishStatus (
	DishStatusID int NOT NULL PRIMARY KEY,
	DishStatusName varchar(20) NOT NULL
);
INSERT INTO DishStatus VALUES (1, '正常'), (2, '沽清'), (3, '时价');

CREATE TABLE Dish (
	DishID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	DishCode int NOT NULL,
	DishName varchar(50) NOT NULL,
	DishPY varchar(20) NOT NULL DEFAULT '',
	DishPrice decimal(19,4) NOT NULL DEFAULT 0,
	DishDescription varchar(200) NOT NULL DEFAULT '',
	DishUnitID int NOT NULL DEFAULT 1,
	DishClassID int NOT NULL,
	DishStatusID int NOT NULL DEFAULT 1,
	Specification tinyint(1) NOT NULL DEFAULT 0,
	Abate tinyint(1) NOT NULL DEFAULT 1
);
INSERT INTO Dish (DishID, DishCode, DishName, DishPY, DishPrice, DishUnitID, DishClassID, Specification, Abate) VALUES
	(1, 101, '宫保鸡丁', 'GBJD', 28, 3, 2, 1, 1), (2, 102, '水煮鱼', 'SZY', 48, 3, 2, 0, 1),
	(3, 301, '青岛啤酒', 'QDPJ', 8, 6, 4, 0, 0);

-- ID 1 “无”不能修改（打印时不打出）
CREATE TABLE DishCookType (
	DishCookTypeID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	DishCookTypeName varchar(20) NOT NULL,
	CannotBeModify tinyint(1) NOT NULL DEFAULT 0
);
INSERT INTO DishCookType VALUES (1, '无', 1), (2, '清蒸', 0), (3, '红烧', 0);

CREATE TABLE DishTaste (
	DishTasteID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	DishTasteName varchar(20) NOT NULL,
	CannotBeModify tinyint(1) NOT NULL DEFAULT 0
);
INSERT INTO DishTaste VALUES (1, '无', 1), (2, '微辣', 0), (3, '不辣', 0);

-- ====================================================================
-- 打印机 (009 CPrinterDataAccess)；PrinterName 是 Web 服务器上的打印机名称
-- ====================================================================
CREATE TABLE Printer (
	PrinterID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	PrinterName varchar(100) NOT NULL,
	PrinterIP varchar(15) NULL
);

CREATE TABLE Printer_DishClass (
	DishClassID int NOT NULL,
	PrinterID int NOT NULL,
	PRIMARY KEY (DishClassID, PrinterID)
);

CREATE TABLE Printer_Area (
	PrinterID int NOT NULL,
	AreaID int NOT NULL,
	PRIMARY KEY (PrinterID, AreaID)
);

-- PDF 为本机 CUPS 的 cups-pdf 打印机
INSERT INTO Printer VALUES (1, 'PDF', NULL);
INSERT INTO Printer_DishClass VALUES (2, 1), (4, 1);
INSERT INTO Printer_Area VALUES (1, 1), (1, 2);

-- ====================================================================
-- 付款方式、特殊费用、班次 (009 CBillDataAccess)
-- ====================================================================
-- Abate 为折扣百分比，100 表示不打折
CREATE TABLE PayMethod (
	PayMethodID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	PayMethodName varchar(20) NOT NULL,
	Abate int NOT NULL DEFAULT 100
);
INSERT INTO PayMethod VALUES (1, '现金', 100);

CREATE TABLE SpecialPayType (
	SpecialPayTypeID int NOT NULL PRIMARY KEY,
	SpecialPayTypeName varchar(20) NOT NULL
);
INSERT INTO SpecialPayType VALUES (1, '按时收费'), (2, '按场收费');

CREATE TABLE SpecialPay (
	SpecialPayID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	SpecialPayPrice decimal(19,4) NOT NULL DEFAULT 0,
	FreeLimit decimal(19,4) NOT NULL DEFAULT 0,
	SpecialPayTypeID int NOT NULL,
	TableID int NULL,
	Present varchar(200) NULL
);

-- 班次编号 1..4 对应 enumAnnulus；结束时间早于 6:00 表示次日
CREATE TABLE Annulus (
	AnnulusID int NOT NULL PRIMARY KEY,
	AnnulusName varchar(20) NOT NULL,
	BeginTime varchar(5) NOT NULL,
	EndTime varchar(5) NOT NULL
);
INSERT INTO Annulus VALUES (1, '早市', '6:00', '11:00'), (2, '午市', '11:00', '17:00'),
	(3, '晚市', '17:00', '22:00'), (4, '夜宵', '22:00', '2:00');

DELIMITER ;;

CREATE PROCEDURE AreaInsert(pAreaName varchar(50), pUserArea int)
BEGIN
	INSERT INTO Area (AreaName, UserArea) VALUES (pAreaName, pUserArea);
	SELECT LAST_INSERT_ID();
END;;

-- pUserArea 为 1 时只返回营业区域
CREATE PROCEDURE AreaSelect(pAreaID int, pUserArea int)
BEGIN
	SELECT AreaID, AreaName, UserArea FROM Area
		WHERE (pAreaID = 0 OR AreaID = pAreaID) AND (pUserArea = 0 OR UserArea = 1)
		ORDER BY AreaID;
END;;

CREATE PROCEDURE AreaUpdate(pAreaID int, pAreaName varchar(50), pUserArea int)
BEGIN
	UPDATE Area SET AreaName = pAreaName, UserArea = pUserArea WHERE AreaID = pAreaID;
END;;

CREATE PROCEDURE AreaDelete(pAreaID int)
BEGIN
	DELETE FROM Printer_Area WHERE AreaID = pAreaID;
	DELETE FROM Area WHERE AreaID = pAreaID;
END;;

CREATE PROCEDURE TableInsert(pTableName varchar(50), pPersonLimit int, pTableTypeID int, pAreaID int)
BEGIN
	INSERT INTO Tables (TableName, PersonLimit, TableTypeID, AreaID) VALUES (pTableName, pPersonLimit, pTableTypeID, pAreaID);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE TableUpdate(pTableID int, pTableName varchar(50), pPersonLimit int, pTableTypeID int, pAreaID int)
BEGIN
	UPDATE Tables SET TableName = pTableName, PersonLimit = pPersonLimit, TableTypeID = pTableTypeID, AreaID = pAreaID
		WHERE TableID = pTableID;
END;;

CREATE PROCEDURE TableDelete(pTableID int)
BEGIN
	DELETE FROM Tables WHERE TableID = pTableID;
END;;

-- TableCode 即台位编号 (CTableBusiness.ReadTableDetail)
CREATE PROCEDURE TableSelect(pTableID int, pTableStatusID int, pAreaID int)
BEGIN
	SELECT t.TableID, CAST(t.TableID AS char) AS TableCode, t.TableName, t.PersonLimit,
		t.TableTypeID, tt.TableTypeName, t.TableStatusID, ts.TableStatusName,
		t.AreaID, a.AreaName, t.CurrentOrderID
		FROM Tables t
		LEFT JOIN TableType tt ON tt.TableTypeID = t.TableTypeID
		LEFT JOIN TableStatus ts ON ts.TableStatusID = t.TableStatusID
		LEFT JOIN Area a ON a.AreaID = t.AreaID
		WHERE (pTableID = 0 OR t.TableID = pTableID) AND (pTableStatusID = 0 OR t.TableStatusID = pTableStatusID)
			AND (pAreaID = 0 OR t.AreaID = pAreaID)
		ORDER BY t.TableID;
END;;

CREATE PROCEDURE TableClientSelect(pTableStatusID int, pAreaID int)
BEGIN
	SELECT TableID, TableName, PersonLimit, TableStatusID, TableTypeID, AreaID, CurrentOrderID
		FROM Tables
		WHERE (pTableStatusID = 0 OR TableStatusID = pTableStatusID) AND (pAreaID = 0 OR AreaID = pAreaID)
		ORDER BY TableID;
END;;

CREATE PROCEDURE TableStatusUpdate(pTableID int, pTableStatusID int)
BEGIN
	UPDATE Tables SET TableStatusID = pTableStatusID WHERE TableID = pTableID;
END;;

CREATE PROCEDURE TableTypeSelect(pTableTypeID int)
BEGIN
	SELECT TableTypeID, TableTypeName FROM TableType WHERE pTableTypeID = 0 OR TableTypeID = pTableTypeID;
END;;

CREATE PROCEDURE TableStatusSelect(pTableStatusID int)
BEGIN
	SELECT TableStatusID, TableStatusName FROM TableStatus WHERE pTableStatusID = 0 OR TableStatusID = pTableStatusID;
END;;

-- pOrderID 为 0 表示台位没有当前订单
CREATE PROCEDURE SetTableOrder(pTableID int, pOrderID int)
BEGIN
	UPDATE Tables SET CurrentOrderID = pOrderID WHERE TableID = pTableID;
END;;

CREATE PROCEDURE BalanceSelect()
BEGIN
	SELECT BalanceID, BalanceName FROM Balance;
END;;

CREATE PROCEDURE DishClassInsert(pDishClassName varchar(50), pParentID int, pAbate int, pBalanceID int)
BEGIN
	INSERT INTO DishClass (DishClassName, ParentID, Abate, BalanceID) VALUES (pDishClassName, pParentID, pAbate, pBalanceID);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE DishClassUpdate(pDishClassID int, pDishClassName varchar(50), pParentID int, pAbate int, pBalanceID int)
BEGIN
	UPDATE DishClass SET DishClassName = pDishClassName, ParentID = pParentID, Abate = pAbate, BalanceID = pBalanceID
		WHERE DishClassID = pDishClassID;
END;;

CREATE PROCEDURE DishClassSelect(pDishClassID int, pParentID int)
BEGIN
	SELECT c.DishClassID, c.DishClassName, c.ParentID, c.Abate, c.BalanceID, b.BalanceName
		FROM DishClass c LEFT JOIN Balance b ON b.BalanceID = c.BalanceID
		WHERE (pDishClassID = 0 OR c.DishClassID = pDishClassID) AND (pParentID = 0 OR c.ParentID = pParentID)
		ORDER BY c.DishClassID;
END;;

-- 按编号删除时连同其子类别及子类别的菜肴；按上级删除时删除其下的类别
CREATE PROCEDURE DishClassDelete(pDishClassID int, pParentID int)
BEGIN
	IF pDishClassID <> 0 THEN
		DELETE FROM Dish WHERE DishClassID IN (SELECT DishClassID FROM DishClass WHERE ParentID = pDishClassID);
		DELETE FROM Printer_DishClass WHERE DishClassID IN (SELECT DishClassID FROM DishClass WHERE ParentID = pDishClassID);
		DELETE FROM DishClass WHERE ParentID = pDishClassID;
		DELETE FROM Printer_DishClass WHERE DishClassID = pDishClassID;
		DELETE FROM DishClass WHERE DishClassID = pDishClassID;
	ELSEIF pParentID <> 0 THEN
		DELETE FROM Printer_DishClass WHERE DishClassID IN (SELECT DishClassID FROM DishClass WHERE ParentID = pParentID);
		DELETE FROM DishClass WHERE ParentID = pParentID;
	END IF;
END;;

CREATE PROCEDURE DishSelect(pDishID int, pDishClassID int)
BEGIN
	SELECT d.DishID, d.DishCode, d.DishName, d.DishPY, d.DishPrice, d.DishDescription,
		d.DishClassID, c.DishClassName, d.DishUnitID, u.DishUnitName, d.DishStatusID, s.DishStatusName,
		d.Specification, d.Abate
		FROM Dish d
		LEFT JOIN DishClass c ON c.DishClassID = d.DishClassID
		LEFT JOIN DishUnit u ON u.DishUnitID = d.DishUnitID
		LEFT JOIN DishStatus s ON s.DishStatusID = d.DishStatusID
		WHERE (pDishID = 0 OR d.DishID = pDishID) AND (pDishClassID = 0 OR d.DishClassID = pDishClassID)
		ORDER BY d.DishCode;
END;;

CREATE PROCEDURE DishInsert(pDishCode int, pDishName varchar(50), pDishDescription varchar(200), pDishPY varchar(20),
	pDishPrice decimal(19,4), pDishUnitID int, pDishClassID int, pSpecification int, pAbate int)
BEGIN
	INSERT INTO Dish (DishCode, DishName, DishDescription, DishPY, DishPrice, DishUnitID, DishClassID, Specification, Abate)
		VALUES (pDishCode, pDishName, pDishDescription, pDishPY, pDishPrice, pDishUnitID, pDishClassID, pSpecification, pAbate);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE DishUpdate(pDishID int, pDishCode int, pDishName varchar(50), pDishDescription varchar(200), pDishPY varchar(20),
	pDishPrice decimal(19,4), pDishUnitID int, pDishClassID int, pSpecification int, pAbate int)
BEGIN
	UPDATE Dish SET DishCode = pDishCode, DishName = pDishName, DishDescription = pDishDescription, DishPY = pDishPY,
		DishPrice = pDishPrice, DishUnitID = pDishUnitID, DishClassID = pDishClassID, Specification = pSpecification,
		Abate = pAbate
		WHERE DishID = pDishID;
END;;

CREATE PROCEDURE DishDelete(pDishID int)
BEGIN
	DELETE FROM Dish WHERE DishID = pDishID;
END;;

CREATE PROCEDURE DishStatusUpdate(pDishID int, pDishStatusID int)
BEGIN
	UPDATE Dish SET DishStatusID = pDishStatusID WHERE DishID = pDishID;
END;;

-- PDA 下载的菜单
CREATE PROCEDURE DishClientSelect()
BEGIN
	SELECT d.DishID, d.DishCode, d.DishName, d.DishPY, d.DishPrice, d.DishClassID, d.DishStatusID, u.DishUnitName
		FROM Dish d LEFT JOIN DishUnit u ON u.DishUnitID = d.DishUnitID
		ORDER BY d.DishCode;
END;;

CREATE PROCEDURE DishUnitSelect(pDishUnitID int)
BEGIN
	SELECT DishUnitID, DishUnitName FROM DishUnit WHERE pDishUnitID = 0 OR DishUnitID = pDishUnitID;
END;;

CREATE PROCEDURE DishCookTypeSelect(pDishCookTypeID int)
BEGIN
	SELECT DishCookTypeID, DishCookTypeName, CannotBeModify FROM DishCookType
		WHERE pDishCookTypeID = 0 OR DishCookTypeID = pDishCookTypeID ORDER BY DishCookTypeID;
END;;

CREATE PROCEDURE DishCookTypeInsert(pDishCookTypeName varchar(20))
BEGIN
	INSERT INTO DishCookType (DishCookTypeName) VALUES (pDishCookTypeName);
END;;

CREATE PROCEDURE DishCookTypeUpdate(pDishCookTypeID int, pDishCookTypeName varchar(20))
BEGIN
	UPDATE DishCookType SET DishCookTypeName = pDishCookTypeName WHERE DishCookTypeID = pDishCookTypeID AND CannotBeModify = 0;
END;;

CREATE PROCEDURE DishCookTypeDelete(pDishCookTypeID int)
BEGIN
	DELETE FROM DishCookType WHERE DishCookTypeID = pDishCookTypeID AND CannotBeModify = 0;
END;;

CREATE PROCEDURE DishTasteSelect(pDishTasteID int)
BEGIN
	SELECT DishTasteID, DishTasteName, CannotBeModify FROM DishTaste
		WHERE pDishTasteID = 0 OR DishTasteID = pDishTasteID ORDER BY DishTasteID;
END;;

CREATE PROCEDURE DishTasteInsert(pDishTasteName varchar(20))
BEGIN
	INSERT INTO DishTaste (DishTasteName) VALUES (pDishTasteName);
END;;

CREATE PROCEDURE DishTasteUpdate(pDishTasteID int, pDishTasteName varchar(20))
BEGIN
	UPDATE DishTaste SET DishTasteName = pDishTasteName WHERE DishTasteID = pDishTasteID AND CannotBeModify = 0;
END;;

CREATE PROCEDURE DishTasteDelete(pDishTasteID int)
BEGIN
	DELETE FROM DishTaste WHERE DishTasteID = pDishTasteID AND CannotBeModify = 0;
END;;

CREATE PROCEDURE PrinterInsert(pPrinterName varchar(100), pPrinterIP varchar(15))
BEGIN
	INSERT INTO Printer (PrinterName, PrinterIP) VALUES (pPrinterName, pPrinterIP);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE PrinterUpdate(pPrinterID int, pPrinterName varchar(100), pPrinterIP varchar(15))
BEGIN
	UPDATE Printer SET PrinterName = pPrinterName, PrinterIP = pPrinterIP WHERE PrinterID = pPrinterID;
END;;

CREATE PROCEDURE PrinterSelect(pPrinterID int)
BEGIN
	SELECT PrinterID, PrinterName, PrinterIP FROM Printer WHERE pPrinterID = 0 OR PrinterID = pPrinterID ORDER BY PrinterID;
END;;

CREATE PROCEDURE PrinterDelete(pPrinterID int)
BEGIN
	DELETE FROM Printer_DishClass WHERE PrinterID = pPrinterID;
	DELETE FROM Printer_Area WHERE PrinterID = pPrinterID;
	DELETE FROM Printer WHERE PrinterID = pPrinterID;
END;;

CREATE PROCEDURE Printer_DishClassInsert(pDishClassID int, pPrinterID int)
BEGIN
	INSERT IGNORE INTO Printer_DishClass (DishClassID, PrinterID) VALUES (pDishClassID, pPrinterID);
END;;

-- 打印机为 0 时删除该类别的全部打印机
CREATE PROCEDURE Printer_DishClassDelete(pDishClassID int, pPrinterID int)
BEGIN
	DELETE FROM Printer_DishClass WHERE DishClassID = pDishClassID AND (pPrinterID = 0 OR PrinterID = pPrinterID);
END;;

CREATE PROCEDURE Printer_DishClassSelect(pDishClassID int, pPrinterID int)
BEGIN
	SELECT pc.DishClassID, c.DishClassName, pc.PrinterID, p.PrinterName
		FROM Printer_DishClass pc
		JOIN Printer p ON p.PrinterID = pc.PrinterID
		LEFT JOIN DishClass c ON c.DishClassID = pc.DishClassID
		WHERE (pDishClassID = 0 OR pc.DishClassID = pDishClassID) AND (pPrinterID = 0 OR pc.PrinterID = pPrinterID);
END;;

CREATE PROCEDURE Printer_AreaInsert(pPrinterID int, pAreaID int)
BEGIN
	INSERT IGNORE INTO Printer_Area (PrinterID, AreaID) VALUES (pPrinterID, pAreaID);
END;;

-- 区域为 0 时删除该打印机的全部区域
CREATE PROCEDURE Printer_AreaDelete(pPrinterID int, pAreaID int)
BEGIN
	DELETE FROM Printer_Area WHERE PrinterID = pPrinterID AND (pAreaID = 0 OR AreaID = pAreaID);
END;;

CREATE PROCEDURE Printer_AreaSelect(pPrinterID int, pAreaID int)
BEGIN
	SELECT pa.PrinterID, p.PrinterName, pa.AreaID, a.AreaName
		FROM Printer_Area pa
		JOIN Printer p ON p.PrinterID = pa.PrinterID
		JOIN Area a ON a.AreaID = pa.AreaID
		WHERE (pPrinterID = 0 OR pa.PrinterID = pPrinterID) AND (pAreaID = 0 OR pa.AreaID = pAreaID);
END;;

CREATE PROCEDURE PayMethodSelect(pPayMethodID int)
BEGIN
	SELECT PayMethodID, PayMethodName, Abate FROM PayMethod WHERE pPayMethodID = 0 OR PayMethodID = pPayMethodID ORDER BY PayMethodID;
END;;

CREATE PROCEDURE PayMethodInsert(pPayMethodName varchar(20), pAbate int)
BEGIN
	INSERT INTO PayMethod (PayMethodName, Abate) VALUES (pPayMethodName, pAbate);
END;;

CREATE PROCEDURE PayMethodUpdate(pPayMethodID int, pPayMethodName varchar(20), pAbate int)
BEGIN
	UPDATE PayMethod SET PayMethodName = pPayMethodName, Abate = pAbate WHERE PayMethodID = pPayMethodID;
END;;

CREATE PROCEDURE PayMethodDelete(pPayMethodID int)
BEGIN
	DELETE FROM PayMethod WHERE PayMethodID = pPayMethodID;
END;;

CREATE PROCEDURE SpecialPayTypeSelect(pSpecialPayTypeID int)
BEGIN
	SELECT SpecialPayTypeID, SpecialPayTypeName FROM SpecialPayType WHERE pSpecialPayTypeID = 0 OR SpecialPayTypeID = pSpecialPayTypeID;
END;;

CREATE PROCEDURE SpecialPayInsert(pSpecialPayPrice decimal(19,4), pFreeLimit decimal(19,4), pSpecialPayTypeID int,
	pTableID int, pPresent varchar(200))
BEGIN
	INSERT INTO SpecialPay (SpecialPayPrice, FreeLimit, SpecialPayTypeID, TableID, Present)
		VALUES (pSpecialPayPrice, pFreeLimit, pSpecialPayTypeID, pTableID, pPresent);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE SpecialPayUpdate(pSpecialPayID int, pSpecialPayPrice decimal(19,4), pFreeLimit decimal(19,4),
	pSpecialPayTypeID int, pTableID int, pPresent varchar(200))
BEGIN
	UPDATE SpecialPay SET SpecialPayPrice = pSpecialPayPrice, FreeLimit = pFreeLimit, SpecialPayTypeID = pSpecialPayTypeID,
		TableID = pTableID, Present = pPresent
		WHERE SpecialPayID = pSpecialPayID;
END;;

CREATE PROCEDURE SpecialPayDelete(pSpecialPayID int)
BEGIN
	DELETE FROM SpecialPay WHERE SpecialPayID = pSpecialPayID;
END;;

CREATE PROCEDURE SpecialPaySelect(pSpecialPayID int)
BEGIN
	SELECT sp.SpecialPayID, sp.SpecialPayPrice, sp.FreeLimit, sp.SpecialPayTypeID, spt.SpecialPayTypeName,
		sp.TableID, t.TableName, sp.Present
		FROM SpecialPay sp
		LEFT JOIN SpecialPayType spt ON spt.SpecialPayTypeID = sp.SpecialPayTypeID
		LEFT JOIN Tables t ON t.TableID = sp.TableID
		WHERE pSpecialPayID = 0 OR sp.SpecialPayID = pSpecialPayID
		ORDER BY sp.SpecialPayID;
END;;

CREATE PROCEDURE AnnulusInsert(pBeginTime varchar(5), pEndTime varchar(5))
BEGIN
	INSERT INTO Annulus (AnnulusID, AnnulusName, BeginTime, EndTime)
		SELECT IFNULL(MAX(AnnulusID), 0) + 1, CONCAT('班次', IFNULL(MAX(AnnulusID), 0) + 1), pBeginTime, pEndTime FROM Annulus;
END;;

-- 班次编号固定为 1..4：没有该班次时增加
CREATE PROCEDURE AnnulusUpdate(pAnnulusID int, pBeginTime varchar(5), pEndTime varchar(5))
BEGIN
	INSERT INTO Annulus (AnnulusID, AnnulusName, BeginTime, EndTime)
		VALUES (pAnnulusID, IFNULL(ELT(pAnnulusID, '早市', '午市', '晚市', '夜宵'), CONCAT('班次', pAnnulusID)), pBeginTime, pEndTime)
		ON DUPLICATE KEY UPDATE BeginTime = pBeginTime, EndTime = pEndTime;
END;;

CREATE PROCEDURE AnnulusDelete(pAnnulusID int)
BEGIN
	DELETE FROM Annulus WHERE AnnulusID = pAnnulusID;
END;;

CREATE PROCEDURE AnnulusSelect()
BEGIN
	SELECT AnnulusID, AnnulusName, BeginTime, EndTime FROM Annulus ORDER BY AnnulusID;
END;;

DELIMITER ;

-- ====================================================================
-- 订单、点单明细 (009 COrderDataAccess)
-- ====================================================================
CREATE TABLE OrderStatus (
	OrderStatusID int NOT NULL PRIMARY KEY,
	OrderStatusName varchar(20) NOT NULL
);
INSERT INTO OrderStatus VALUES (1, '预订'), (2, '点菜中'), (3, '发送中'), (4, '已下单'), (5, '等待上菜'),
	(6, '已催菜'), (7, '待结账'), (8, '已结账');

CREATE TABLE OrderDetailStatus (
	OrderDetailStatusID int NOT NULL PRIMARY KEY,
	OrderDetailStatusCode varchar(4) NOT NULL,
	OrderDetailStatusName varchar(20) NOT NULL
);
INSERT INTO OrderDetailStatus VALUES (1, 'YD', '预订'), (2, 'YDC', '已点'), (3, 'DBC', '等待备菜'), (4, 'YXD', '已下单'),
	(5, 'YCC', '已催菜'), (6, 'YSC', '已上菜'), (7, 'YTC', '已退菜');

CREATE TABLE Orders (
	OrderID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	OrderCode varchar(20) NULL,
	TableID int NOT NULL,
	OrderTime datetime NOT NULL,
	AccountTime datetime NULL,
	TotalPrice decimal(19,4) NOT NULL DEFAULT 0,
	OrderStatusID int NOT NULL,
	PersonCount int NOT NULL DEFAULT 0,
	UserID int NOT NULL DEFAULT 0,
	LastModifyUserID int NOT NULL DEFAULT 0
);

CREATE TABLE OrderDetail (
	OrderDetailID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	OrderID int NOT NULL,
	DishID int NOT NULL,
	DishQuantity int NOT NULL DEFAULT 1,
	DishPrice decimal(19,4) NOT NULL DEFAULT 0,
	DishTotalPrice decimal(19,4) NOT NULL DEFAULT 0,
	DishCookTypeID int NOT NULL DEFAULT 1,
	DishTasteID int NOT NULL DEFAULT 1,
	CustomerRequire varchar(200) NULL,
	OrderDetailStatusID int NOT NULL,
	OrderDetailTime datetime NOT NULL,
	KEY (OrderID)
);

-- ====================================================================
-- 账单 (009 CBillDataAccess)
-- ====================================================================
CREATE TABLE Bill (
	BillID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	BillCode varchar(20) NULL,
	BillTime datetime NOT NULL,
	PayTime datetime NULL,
	TotalMoney decimal(19,4) NOT NULL DEFAULT 0,
	ShouldPayMoney decimal(19,4) NOT NULL DEFAULT 0,
	RealPayMoney decimal(19,4) NOT NULL DEFAULT 0,
	PayMethodID int NOT NULL DEFAULT 0,
	OtherMoney decimal(19,4) NOT NULL DEFAULT 0,
	SpecialPayMoney decimal(19,4) NOT NULL DEFAULT 0,
	TickMoney decimal(19,4) NOT NULL DEFAULT 0,
	FreeMoney decimal(19,4) NOT NULL DEFAULT 0,
	AbateMoney decimal(19,4) NOT NULL DEFAULT 0,
	SpecialPayTypeID int NOT NULL DEFAULT 0,
	FreeLimit int NOT NULL DEFAULT 0,
	AnnulusID int NOT NULL DEFAULT 0
);

CREATE TABLE BillDetail (
	BillDetailID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
	BillID int NOT NULL,
	OrderID int NOT NULL,
	PayMoney decimal(19,4) NOT NULL DEFAULT 0,
	BillTime datetime NOT NULL,
	KEY (BillID)
);

DELIMITER ;;

CREATE PROCEDURE OrderListSelect(pOrderID int, pTableID int)
BEGIN
	SELECT o.OrderID, o.OrderCode, o.OrderTime, o.AccountTime, o.TableID, CAST(o.TableID AS char) AS TableCode,
		t.TableName, t.AreaID, o.TotalPrice, o.OrderStatusID, s.OrderStatusName, o.PersonCount,
		o.UserID, u.UserName, o.LastModifyUserID, lu.UserName AS LastModifyUserName
		FROM Orders o
		LEFT JOIN Tables t ON t.TableID = o.TableID
		LEFT JOIN OrderStatus s ON s.OrderStatusID = o.OrderStatusID
		LEFT JOIN U_User u ON u.UserID = o.UserID
		LEFT JOIN U_User lu ON lu.UserID = o.LastModifyUserID
		WHERE (pOrderID = 0 OR o.OrderID = pOrderID) AND (pTableID = 0 OR o.TableID = pTableID)
		ORDER BY o.OrderID DESC;
END;;

CREATE PROCEDURE OrderInsert(pTableID int, pOrderTime datetime, pTotalPrice decimal(19,4), pOrderStatusID int,
	pPersonCount int, pUserID int)
BEGIN
	INSERT INTO Orders (TableID, OrderTime, TotalPrice, OrderStatusID, PersonCount, UserID, LastModifyUserID)
		VALUES (pTableID, pOrderTime, pTotalPrice, pOrderStatusID, pPersonCount, pUserID, pUserID);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE OrderCodeUpdate(pOrderID int, pOrderCode varchar(20))
BEGIN
	UPDATE Orders SET OrderCode = pOrderCode WHERE OrderID = pOrderID;
END;;

-- 下单时间只在建单 (OrderInsert) 和换台 (OrderTimeUpdate) 时设定，按时收费从此算起
CREATE PROCEDURE OrderUpdate(pOrderID int, pTableID int, pOrderTime datetime, pTotalPrice decimal(19,4),
	pOrderStatusID int, pPersonCount int, pLastModifyUserID int)
BEGIN
	UPDATE Orders SET TableID = pTableID, TotalPrice = pTotalPrice, OrderStatusID = pOrderStatusID,
		PersonCount = pPersonCount, LastModifyUserID = pLastModifyUserID
		WHERE OrderID = pOrderID;
END;;

CREATE PROCEDURE OrderDelete(pOrderID int)
BEGIN
	DELETE FROM OrderDetail WHERE OrderID = pOrderID;
	DELETE FROM Orders WHERE OrderID = pOrderID;
	UPDATE Tables SET TableStatusID = 1, CurrentOrderID = 0 WHERE pOrderID <> 0 AND CurrentOrderID = pOrderID;
END;;

-- 结账 (8) 时记下结账时间
CREATE PROCEDURE OrderStatusUpdate(pOrderID int, pOrderStatusID int)
BEGIN
	UPDATE Orders SET OrderStatusID = pOrderStatusID, AccountTime = IF(pOrderStatusID = 8, NOW(), AccountTime)
		WHERE OrderID = pOrderID;
END;;

CREATE PROCEDURE SetOrderTable(pOrderID int, pTableID int)
BEGIN
	UPDATE Orders SET TableID = pTableID WHERE OrderID = pOrderID;
END;;

CREATE PROCEDURE OrderTimeUpdate(pOrderID int, pOrderTime datetime)
BEGIN
	UPDATE Orders SET OrderTime = pOrderTime WHERE OrderID = pOrderID;
END;;

CREATE PROCEDURE OrderStatusSelect(pOrderStatusID int)
BEGIN
	SELECT OrderStatusID, OrderStatusName FROM OrderStatus WHERE pOrderStatusID = 0 OR OrderStatusID = pOrderStatusID;
END;;

-- 退菜 (7) 不再列出
CREATE PROCEDURE OrderDetailSelect(pOrderID int, pOrderDetailID int)
BEGIN
	SELECT od.OrderDetailID, od.OrderID, od.DishID, d.DishName, d.DishClassID, d.Abate, od.DishQuantity, od.DishPrice,
		od.DishTotalPrice, od.DishCookTypeID, ct.DishCookTypeName, od.DishTasteID, dt.DishTasteName,
		od.CustomerRequire, od.OrderDetailTime, od.OrderDetailStatusID, s.OrderDetailStatusName
		FROM OrderDetail od
		LEFT JOIN Dish d ON d.DishID = od.DishID
		LEFT JOIN DishCookType ct ON ct.DishCookTypeID = od.DishCookTypeID
		LEFT JOIN DishTaste dt ON dt.DishTasteID = od.DishTasteID
		LEFT JOIN OrderDetailStatus s ON s.OrderDetailStatusID = od.OrderDetailStatusID
		WHERE (pOrderID = 0 OR od.OrderID = pOrderID) AND (pOrderDetailID = 0 OR od.OrderDetailID = pOrderDetailID)
			AND od.OrderDetailStatusID <> 7
		ORDER BY od.OrderDetailID;
END;;

-- PDA 的点单明细表 (CData.InitialOrderDetail) 的各列
CREATE PROCEDURE OrderDetailClientSelect(pOrderID int)
BEGIN
	SELECT od.DishID, d.DishName, od.DishQuantity, od.DishPrice, od.DishTotalPrice, d.DishClassID,
		od.DishCookTypeID, ct.DishCookTypeName, od.DishTasteID, dt.DishTasteName, od.CustomerRequire,
		od.OrderDetailStatusID, s.OrderDetailStatusCode, s.OrderDetailStatusName, od.OrderDetailTime
		FROM OrderDetail od
		LEFT JOIN Dish d ON d.DishID = od.DishID
		LEFT JOIN DishCookType ct ON ct.DishCookTypeID = od.DishCookTypeID
		LEFT JOIN DishTaste dt ON dt.DishTasteID = od.DishTasteID
		LEFT JOIN OrderDetailStatus s ON s.OrderDetailStatusID = od.OrderDetailStatusID
		WHERE od.OrderID = pOrderID AND od.OrderDetailStatusID <> 7
		ORDER BY od.OrderDetailID;
END;;

-- 暂存的菜品（状态低于已下单 4）发送时，以发送的记录替换原来的暂存记录
CREATE PROCEDURE OrderDetailInsert(pOrderID int, pDishID int, pDishPrice decimal(19,4), pDishQuantity int,
	pDishTotalPrice decimal(19,4), pDishCookTypeID int, pDishTasteID int, pCustomerRequire varchar(200),
	pOrderDetailStatusID int, pOrderDetailTime datetime)
BEGIN
	IF pOrderDetailStatusID = 4 THEN
		DELETE FROM OrderDetail WHERE OrderID = pOrderID AND DishID = pDishID AND OrderDetailTime = pOrderDetailTime
			AND OrderDetailStatusID < 4 LIMIT 1;
	END IF;
	INSERT INTO OrderDetail (OrderID, DishID, DishPrice, DishQuantity, DishTotalPrice, DishCookTypeID, DishTasteID,
		CustomerRequire, OrderDetailStatusID, OrderDetailTime)
		VALUES (pOrderID, pDishID, pDishPrice, pDishQuantity, pDishTotalPrice, pDishCookTypeID, pDishTasteID,
		pCustomerRequire, pOrderDetailStatusID, pOrderDetailTime);
END;;

-- 明细为 0 时删除该订单的全部明细
CREATE PROCEDURE OrderDetailDelete(pOrderID int, pOrderDetailID int)
BEGIN
	IF pOrderDetailID <> 0 THEN
		DELETE FROM OrderDetail WHERE OrderDetailID = pOrderDetailID;
	ELSE
		DELETE FROM OrderDetail WHERE OrderID = pOrderID;
	END IF;
END;;

CREATE PROCEDURE OrderDetailStatusUpdate(pOrderDetailID int, pOrderDetailStatusID int)
BEGIN
	UPDATE OrderDetail SET OrderDetailStatusID = pOrderDetailStatusID WHERE OrderDetailID = pOrderDetailID;
END;;

-- 退菜后重算订单总价
CREATE PROCEDURE UntreadOrderDetail(pOrderDetailID int)
BEGIN
	UPDATE Orders o SET o.TotalPrice = (SELECT IFNULL(SUM(DishTotalPrice), 0) FROM OrderDetail
		WHERE OrderID = o.OrderID AND OrderDetailStatusID <> 7)
		WHERE o.OrderID = (SELECT OrderID FROM OrderDetail WHERE OrderDetailID = pOrderDetailID);
END;;

CREATE PROCEDURE BillInsert(pBillTime datetime, pPayTime datetime, pTotalMoney decimal(19,4), pShouldPayMoney decimal(19,4),
	pRealPayMoney decimal(19,4), pPayMethodID int, pOtherMoney decimal(19,4), pSpecialPayMoney decimal(19,4),
	pTickMoney decimal(19,4), pFreeMoney decimal(19,4), pAbateMoney decimal(19,4), pSpecialPayTypeID int,
	pFreeLimit int, pAnnulusID int)
BEGIN
	INSERT INTO Bill (BillTime, PayTime, TotalMoney, ShouldPayMoney, RealPayMoney, PayMethodID, OtherMoney, SpecialPayMoney,
		TickMoney, FreeMoney, AbateMoney, SpecialPayTypeID, FreeLimit, AnnulusID)
		VALUES (pBillTime, pPayTime, pTotalMoney, pShouldPayMoney, pRealPayMoney, pPayMethodID, pOtherMoney, pSpecialPayMoney,
		pTickMoney, pFreeMoney, pAbateMoney, pSpecialPayTypeID, pFreeLimit, pAnnulusID);
	SELECT LAST_INSERT_ID();
END;;

CREATE PROCEDURE BillCodeUpdate(pBillID int, pBillCode varchar(20))
BEGIN
	UPDATE Bill SET BillCode = pBillCode WHERE BillID = pBillID;
END;;

CREATE PROCEDURE BillDetailInsert(pBillID int, pOrderID int, pPayMoney decimal(19,4), pBillTime datetime)
BEGIN
	INSERT INTO BillDetail (BillID, OrderID, PayMoney, BillTime) VALUES (pBillID, pOrderID, pPayMoney, pBillTime);
END;;

-- BillDate 为营业日；TableName、OrderID 取账单的第一张订单
CREATE PROCEDURE BillSelect(pBillID int)
BEGIN
	SELECT b.BillID, b.BillCode, b.BillTime, DATE(b.BillTime) AS BillDate, b.PayTime, b.TotalMoney, b.ShouldPayMoney,
		b.RealPayMoney, b.PayMethodID, pm.PayMethodName, b.OtherMoney, b.SpecialPayMoney, b.TickMoney, b.FreeMoney,
		b.AbateMoney, b.SpecialPayTypeID, b.FreeLimit, b.AnnulusID, a.AnnulusName, t.TableName, bd.OrderID
		FROM Bill b
		LEFT JOIN BillDetail bd ON bd.BillDetailID = (SELECT MIN(BillDetailID) FROM BillDetail WHERE BillID = b.BillID)
		LEFT JOIN Orders o ON o.OrderID = bd.OrderID
		LEFT JOIN Tables t ON t.TableID = o.TableID
		LEFT JOIN PayMethod pm ON pm.PayMethodID = b.PayMethodID
		LEFT JOIN Annulus a ON a.AnnulusID = b.AnnulusID
		WHERE pBillID = 0 OR b.BillID = pBillID
		ORDER BY b.BillID DESC;
END;;

CREATE PROCEDURE BillDelete(pBillID int)
BEGIN
	DELETE FROM BillDetail WHERE BillID = pBillID;
	DELETE FROM Bill WHERE BillID = pBillID;
END;;

-- ====================================================================
-- 报表 (003)：按营业日 (账单时间的日期) 统计已结账的订单，退菜不计
-- ====================================================================
CREATE PROCEDURE R_GetWeek(pBeginTime varchar(20), pEndTime varchar(20))
BEGIN
	WITH RECURSIVE w (d) AS (
		SELECT DATE(pBeginTime) - INTERVAL WEEKDAY(pBeginTime) DAY
		UNION ALL
		SELECT d + INTERVAL 7 DAY FROM w WHERE d + INTERVAL 7 DAY <= DATE(pEndTime))
	SELECT DATE_FORMAT(d, '%x/%v') AS WeekName, DATE_FORMAT(d, '%Y/%m/%d') AS BeginDate,
		DATE_FORMAT(d + INTERVAL 6 DAY, '%Y/%m/%d') AS EndDate
		FROM w;
END;;

CREATE PROCEDURE R_DailyDishStat()
BEGIN
	SELECT DATE(b.BillTime) AS OrderDate, d.DishName, SUM(od.DishQuantity) AS DishCount
		FROM Bill b
		JOIN BillDetail bd ON bd.BillID = b.BillID
		JOIN OrderDetail od ON od.OrderID = bd.OrderID AND od.OrderDetailStatusID <> 7
		JOIN Dish d ON d.DishID = od.DishID
		GROUP BY DATE(b.BillTime), d.DishID, d.DishName
		ORDER BY OrderDate DESC, DishCount DESC;
END;;

-- 时段为 [pBeginTime, pEndTime)
CREATE PROCEDURE R_TimeSpanDishStat(pBeginTime varchar(20), pEndTime varchar(20))
BEGIN
	SELECT d.DishName, SUM(od.DishQuantity) AS DishCount
		FROM Bill b
		JOIN BillDetail bd ON bd.BillID = b.BillID
		JOIN OrderDetail od ON od.OrderID = bd.OrderID AND od.OrderDetailStatusID <> 7
		JOIN Dish d ON d.DishID = od.DishID
		WHERE b.BillTime >= pBeginTime AND b.BillTime < pEndTime
		GROUP BY d.DishID, d.DishName
		ORDER BY DishCount DESC;
END;;

CREATE PROCEDURE R_DailyMoneyStat()
BEGIN
	SELECT DATE(b.BillTime) AS OrderDate, COUNT(*) AS BillCount, SUM(b.TotalMoney) AS TotalMoney,
		SUM(b.ShouldPayMoney) AS ShouldPayMoney, SUM(b.RealPayMoney) AS RealPayMoney, SUM(b.OtherMoney) AS OtherMoney,
		SUM(b.SpecialPayMoney) AS SpecialPayMoney, SUM(b.AbateMoney) AS AbateMoney, SUM(b.FreeMoney) AS FreeMoney,
		SUM(b.TickMoney) AS TickMoney,
		IFNULL((SELECT SUM(o.PersonCount) FROM BillDetail bd JOIN Orders o ON o.OrderID = bd.OrderID
			WHERE DATE(bd.BillTime) = DATE(b.BillTime)), 0) AS PersonCount
		FROM Bill b
		GROUP BY DATE(b.BillTime)
		ORDER BY OrderDate DESC;
END;;

CREATE PROCEDURE R_DailyMoneyStatOnly()
BEGIN
	CALL R_DailyMoneyStat();
END;;

CREATE PROCEDURE R_OrderDetailState()
BEGIN
	SELECT DATE(b.BillTime) AS OrderDate, IFNULL(c.BalanceID, 2) AS BalanceID, SUM(od.DishTotalPrice) AS TotalPrice
		FROM Bill b
		JOIN BillDetail bd ON bd.BillID = b.BillID
		JOIN OrderDetail od ON od.OrderID = bd.OrderID AND od.OrderDetailStatusID <> 7
		LEFT JOIN Dish d ON d.DishID = od.DishID
		LEFT JOIN DishClass c ON c.DishClassID = d.DishClassID
		GROUP BY DATE(b.BillTime), IFNULL(c.BalanceID, 2)
		ORDER BY OrderDate DESC;
END;;

CREATE PROCEDURE R_OrderDetailStateOnly()
BEGIN
	CALL R_OrderDetailState();
END;;

CREATE PROCEDURE R_TableTypeState()
BEGIN
	SELECT DATE(b.BillTime) AS OrderDate, t.TableTypeID, COUNT(DISTINCT bd.OrderID) AS TableCount
		FROM Bill b
		JOIN BillDetail bd ON bd.BillID = b.BillID
		JOIN Orders o ON o.OrderID = bd.OrderID
		JOIN Tables t ON t.TableID = o.TableID
		GROUP BY DATE(b.BillTime), t.TableTypeID;
END;;

-- 每种特殊收费先给出当日合计 (FreeLimit 为空)，再按 FreeLimit 分列
CREATE PROCEDURE R_SpecialPaySate()
BEGIN
	SELECT * FROM (
		SELECT DATE(BillTime) AS OrderDate, SpecialPayTypeID, FreeLimit, COUNT(*) AS BillCount
			FROM Bill WHERE SpecialPayTypeID <> 0
			GROUP BY DATE(BillTime), SpecialPayTypeID, FreeLimit WITH ROLLUP) s
		WHERE OrderDate IS NOT NULL AND SpecialPayTypeID IS NOT NULL
		ORDER BY OrderDate, SpecialPayTypeID, FreeLimit IS NOT NULL, FreeLimit;
END;;

CREATE PROCEDURE R_PersonCountDayStat()
BEGIN
	SELECT DATE(bd.BillTime) AS OrderDate, SUM(o.PersonCount) AS PersonCount, COUNT(*) AS OrderCount
		FROM BillDetail bd JOIN Orders o ON o.OrderID = bd.OrderID
		GROUP BY DATE(bd.BillTime)
		ORDER BY OrderDate;
END;;

-- 最近 12 个月，OrderDate 为 'yyyy/MM'
CREATE PROCEDURE R_PersonCountMonthStat()
BEGIN
	SELECT DATE_FORMAT(bd.BillTime, '%Y/%m') AS OrderDate, SUM(o.PersonCount) AS PersonCount, COUNT(*) AS OrderCount
		FROM BillDetail bd JOIN Orders o ON o.OrderID = bd.OrderID
		WHERE bd.BillTime >= DATE_FORMAT(CURDATE() - INTERVAL 11 MONTH, '%Y-%m-01')
		GROUP BY DATE_FORMAT(bd.BillTime, '%Y/%m')
		ORDER BY OrderDate;
END;;

DELIMITER ;
