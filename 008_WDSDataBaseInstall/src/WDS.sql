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
-- admin 的密码为 admin（SHA1）
INSERT INTO U_User (UserID, LoginName, LoginPassword, UserName, UserStatusID)
	VALUES (1, 'admin', 'D033E22AE348AEB5660FC2140AEC35850C4DA997', '系统管理员', 1);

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
