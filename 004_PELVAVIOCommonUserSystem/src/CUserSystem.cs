/*
 * Serves as the public entry point of the user system. Each method creates a new CUserBusiness,
 * CRoleBusiness, COrganizeBusiness, CPrivilegeBusiness or CUserDataAccess object and forwards its
 * arguments to it. Because of this, no state is shared between calls and no call order is needed.
 * Results pass back unchanged, except that two list methods hand out only the first table of a
 * returned DataSet. The IP methods go straight to the data-access class rather than through a
 * business class, so database failures there arrive as exceptions whose message is the data-access
 * method name.
 */
using System.Data;

namespace PELVAVIO.Common.UserSystem
{    
    public class CUserSystem
    {
        #region "公共方法"
        // -1:不存在用户名
        //-8: 同一个登录名
        //-77:缺少加密程序
        //-108 :错误的密码
        //-109 非活动状态的用户
        /// <summary>
        /// 方法名：GetUser
        /// 描述：获取用户信息
        /// 参数：nUserID
        /// 返回值：结构体变量UserObj
        /// 创建时间：2003-3-24   
        /// </summary>                                
        public structUser GetUser(int nUserID)
        {
            // A new business object is made on every call, so nothing is cached between calls.
            CUserBusiness UserBusinessObj = new CUserBusiness();
            return UserBusinessObj.ReadUserInfo(nUserID);                                         
        }

        /// <summary>
        /// 方法名：GetUserList
        /// 描述：获取所有用户的列表数据
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetUserList()
        {
            CUserBusiness UserBusinessObj = new CUserBusiness();
            return UserBusinessObj.ReadUserList();
        }

        /// <summary>
        /// 方法名：DeleteUser
        /// 描述：删除指定用户信息
        /// 参数：nUserID
        /// 创建日期   : 2003-3-18
        /// </summary>
        public void DeleteUser(int nUserID)
        {                        
            CUserBusiness UserBusinessObj = new CUserBusiness();
            UserBusinessObj.DeleteUser(nUserID);
        }

        /// <summary>
        /// 方法名：AddUser
        /// 描述：增加一个用户
        /// 参数     ：UserObj、DataTableRole、DataTableOrganize
        /// 返回值     ：登陆名已经存在：-8；调用加密类失败：-77；增加成功：>0；exception:0
        /// 创建日期   : 2003-3-18
        /// </summary>
        public int AddUser(structUser UserObj, DataTable DataTableRole, DataTable DataTableOrganize)
        {
            CUserBusiness UserBusinessObj = new CUserBusiness();
            return UserBusinessObj.AddUser(UserObj, DataTableRole, DataTableOrganize);
        }

        /// <summary>
        /// 方法名：ModifyUser
        /// 描述：修改一个用户
        /// 参数：UserObj、DataTableRole、DataTableOrganize、strOldPassword
        /// 返回值     ：登陆名已经存在：-8；调用加密类失败：-77；增加成功：>0；exception:0
        /// 创建日期   : 2003-3-18
        /// </summary>
        public int ModifyUser(structUser UserObj, DataTable DataTableRole, DataTable DataTableOrganize, string strOldPassword)
        {
            CUserBusiness UserBusinessObj = new CUserBusiness();
            // The organize table is passed before the role table, the reverse of this method's own
            // parameter order, so a change to either signature must keep the two aligned.
            return UserBusinessObj.ModifyUser(UserObj, DataTableOrganize, DataTableRole, strOldPassword);
        }
        /// <summary>
        /// This overload passes only the user record, with no role or organize tables and no old
        /// password.
        /// </summary>
        public int ModifyUser(structUser Userobj)
        {                                 
            CUserBusiness UserBusinessObj = new CUserBusiness();
            return UserBusinessObj.ModifyUser(Userobj);
        }

        /// <summary>
        /// 方法名：ModifyUserStatus    
        /// 描述：修改用户状态
        /// 参数：nUserID、UserStatus
        /// 创建日期   : IT-2004-1-7
        /// </summary>
        public void ModifyUserStatus(int nUserID, enumUserStatus UserStatus)
        {
            CUserBusiness UserBusinessObj = new CUserBusiness();
            // The enum goes through as is; enumUserStatus defines Activity as 1 and Freezing as 2.
            UserBusinessObj.ModifyUserStatus(nUserID, UserStatus);
        }

        /// <summary>
        /// 方法名：GetRoleList
        /// 描述：获取所有角色的列表数据
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetRoleList()
        {
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            return RoleBusinessObj.ReadRoleList();
        }

        /// <summary>
        /// 方法名：GetUserRole
        /// 描述：获取指定用户的角色信息
        /// 参数：nUserID
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetUserRole(int nUserID)
        {
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            // CRoleBusiness serves both directions: the roles of one user here, and the users of
            // one role in GetRoleUser.
            return RoleBusinessObj.ReadUserRole(nUserID);
        }

        /// <summary>
        /// 方法名：GetRoleUser
        /// 描述：获取指定角色下的用户信息
        /// 参数：nRoleID
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetRoleUser(int nRoleID)
        {
            CRoleBusiness RoleBusinessObj = new CRoleBusiness();
            return RoleBusinessObj.ReadRoleUser(nRoleID);
        }

        /// <summary>
        /// 方法名：GetOrganizeList
        /// 描述：获取组织机构的列表数据
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetOrganizeList()
        {                        
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            // ReadOrganizeList returns a DataSet, and only its first table is exposed.
            return OrganizeBusinessObj.ReadOrganizeList().Tables[0];
        }

        public DataTable GetUserOrganizeList()
        {
            //返回机构的树的表
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            // This business call already returns a DataTable, so unlike GetOrganizeList no
            // Tables[0] step is needed.
            return OrganizeBusinessObj.ReadUserOrganizeGradeList();
        }

        /// <summary>
        /// 方法名：GetUserOrganize
        /// 描述：获取指定用户的组织机构信息
        /// 参数：nUserID
        /// 返回值     :DataTable变量
        /// 创建日期   : 2003-3-24
        /// </summary>
        public DataTable GetUserOrganize(int nUserID)
        {
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            return OrganizeBusinessObj.ReadUserOrganizeList(nUserID);
        }

        /// <summary>
        /// 方法名：AddOrganize
        /// 描述：增加一个组织机构
        /// 参数：OrganizeObj
        /// 创建日期   : 2003-3-18
        /// </summary>
        public void AddOrganize(structOrganize OrganizeObj)
        {
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            // The organize write methods return nothing, so callers get no identity or status code
            // back from them.
            OrganizeBusinessObj.AddOrganize(OrganizeObj);
        }

        /// <summary>
        /// 方法名：ModifyOrganize
        /// 描述：修改一个组织机构
        /// 参数：OrganizeObj
        /// 创建日期   : 2003-3-18
        /// </summary>
        public void ModifyOrganize(structOrganize OrganizeObj)
        {
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            OrganizeBusinessObj.ModifyOrganize(OrganizeObj);
        }

        /// <summary>
        /// 方法名：DeleteOrganize
        /// 描述：删除指定组织机构信息
        /// 参数：nOrganizeID
        /// 创建日期   : 2003-3-24
        /// </summary>
        public void DeleteOrganize(int nOrganizeID)
        {
            COrganizeBusiness OrganizeBusinessObj = new COrganizeBusiness();
            OrganizeBusinessObj.DeleteOrganize(nOrganizeID);
        }
        
        /// <summary>
        /// 方法名：AddIP
        /// 描述：增加一个IP
        /// 参数：IP
        /// 创建日期   : IT-2004-3-3       
        /// </summary>
        public void AddIP(string IP)
        {
            CUserDataAccess objUser = new CUserDataAccess();
            // InsertUserIP also sends the fixed value 2 from GetUserCountSet along with the
            // address.
            objUser.InsertUserIP(IP);
        }

        /// <summary>
        /// 方法名：GetIPList
        /// 描述：获取IP的列表数据
        /// 参数：nLimit
        /// 返回值     ：DataTable变量
        /// 创建日期   : IT-2004-3-3
        /// </summary>
        public DataTable GetIPList(int nLimit)
        {
            CUserDataAccess objUser = new CUserDataAccess();
            // Only the first table is returned; for example, GetIPList(10) asks for at most 10
            // rows of U_UserIP.
            return objUser.SelectUserIP(nLimit).Tables[0] ;
        }

        /// <summary>
        /// 方法名：DeleteIP
        /// 描述：删除指定IP信息
        /// 参数：nIPID
        /// 创建日期   : IT-2004-3-3
        /// </summary>
        public void DeleteIP(int nIPID)
        {
            CUserDataAccess objUser = new CUserDataAccess();
            // The argument is the IP row's ID, not the address string used by AddIP.
            objUser.DeleteUserIP(nIPID);
        }

        /// <summary>
        /// 方法名：LoginSystem
        /// 描述：简体登录系统
        /// 参数：strLoginName、strPassword
        /// 返回值     ：-1:不存在用户名；-8: 同一个登录名；-77:缺少加密程序；-108 :错误的密码；
        ///              -109 非活动状态的用户；正整数：用户ID；
        /// 创建日期   : 2003-3-24
        /// </summary>
        public int LoginSystem(string strLoginName, string strPassword)
        {
            CUserBusiness UserBusinessObj = new CUserBusiness();
            // The integer from CUserBusiness.LoginSystem is returned unchanged: a positive value
            // is the user ID, and the documented negative values are status codes.
            return UserBusinessObj.LoginSystem(strLoginName, strPassword);
        }

        /// <summary>
        /// 方法名：CheckPrivilege
        /// 描述：检查用户对资源的操作权限
        /// 参数：nUserID、Operation、Resource
        /// 返回值     ：bool
        /// </summary>
        public bool CheckPrivilege(int nUserID, enumOperation Operation, enumResource Resource)
        {
           CPrivilegeBusiness Business = new CPrivilegeBusiness();
           // The enum values are forwarded unchanged; enumOperation runs from Add = 1 to Read = 4
           // and enumResource runs from User = 1 to Report = 8.
           return Business.CheckPrivilege(nUserID, Operation, Resource); 
        }
        #endregion

    }
}
