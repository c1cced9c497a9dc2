/*
 * Exposes a SOAP web service for the restaurant client that reads dishes, dish classes, tables,
 * areas and orders, and changes table and order state. Each web method builds a new CWDSManage or
 * CUserSystem for that call and passes its arguments straight through, so no manager state carries
 * over between requests. Methods that return lists take the DataTable from the manager and send
 * its DataSet to the client. The one shared state is the static login counter, which CheckUser
 * raises up to three and LogOut lowers, so clients are expected to pair each successful login with
 * a logout.
 */
#region Using directives
using System;
using System.ComponentModel;

using System.Web;
using System.Web.Services;

using System.Data;
using PELVAVIO.WDS.Common;
using PELVAVIO.WDS.WDSManage;
using PELVAVIO.Common.UserSystem;
#endregion


namespace WDSWebService
{
   /// <summary>
	/// Summary description for WDSWebServiceManage.
	/// </summary>
	public class WDSWebServiceManage : System.Web.Services.WebService
	{
		public WDSWebServiceManage()
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent assigns nothing, so components stays null and only the base
			// disposal runs.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		/// <summary>
		/// Returns a constant string. Because the four enums are parameters, their types are
		/// described in the generated WSDL for clients.
		/// </summary>
		[WebMethod]
		public string HelloPELVAVIO(enumOrderStatus OrderStatus,enumOrderDetailStatus OrderDetailStatus,enumTableStatus TableStatus,enumDishStatus DishStatus)
		{
			return "HelloPELVAVIO";
		}
		[WebMethod]
		public string HelloServer()
		{
			// The time string comes from the server's local clock in the server culture's long
			// time format.
			return DateTime.Now.ToLongTimeString();
		}
		/// <summary>
		/// 取得菜式类型的列表
		/// </summary>
		[WebMethod]
		public DataSet GetDishClassList()
		{
			
			CWDSManage WDSManage=new CWDSManage();
			// DataTable.DataSet is the set the table belongs to, so the client receives that whole
			// set and not just the one table.
			return WDSManage.GetDishClassList().DataSet;
		}
		/// <summary>
		/// 取得菜式的列表
		/// </summary>
		[WebMethod]
		public DataSet GetDishList()
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetClientDish();
		}
		[WebMethod]
		public int GetDishCount()
		{
			CWDSManage WDSManage=new CWDSManage();	
			// The count comes from GetDishList, a different call from the GetClientDish set that
			// the GetDishList web method returns.
			return WDSManage.GetDishList().Rows.Count;
		}
		/// <summary>
		/// 取得菜谱类型的列表
		/// </summary>
		[WebMethod]
		public DataSet GetDishCookTypeList()
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishCookTypeList().DataSet;
		}
		/// <summary>
		/// 取得菜式口味的列表
		/// </summary>
		[WebMethod]
		public DataSet GetDishTasteList()
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishTasteList().DataSet;
		}

		/// <summary>
		/// 取得区域的列表集合
		/// </summary>
		[WebMethod]
		public DataSet GetUserAreaList()
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetUserAreaList().DataSet;
		}
		/// <summary>
		/// 根据餐台状态和区域取得餐台的列表
		/// </summary>
		[WebMethod]
		public DataSet GetTableListByStatus(int nTableStatusID,int nAreaID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// Both IDs go to GetClientTable unchanged; what each status or area value selects is
			// decided there.
			return WDSManage.GetClientTable(nTableStatusID,nAreaID).DataSet;
		}
		
		[WebMethod]
		public structTable GetTableDetail(int nTableID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetTableDetail(nTableID);
		}

		/// <summary>
		/// 清台时发送命令到服务器
		/// </summary>
		[WebMethod]
		public void ClearTable(int nTableID,int nOrderID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			WDSManage.ClearTable(nTableID);
		}
		/// <summary>
		/// 铺台时发送命令到服务器
		/// </summary>
		[WebMethod]
		public void FullTable(int nTableID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// The web name FullTable forwards to OpenTable.
			WDSManage.OpenTable(nTableID);
		}

		
		[WebMethod]
		public void SetTableOrder(int nTableID,int nOrderID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// The argument order here is table then order, the reverse of SetOrderTable below;
			// each passes its arguments through in the order received.
			WDSManage.SetTableOrder(nTableID,nOrderID);
		}

		[WebMethod]
		public void SetOrderTable(int nOrderID,int nTableID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			WDSManage.SetOrderTable(nOrderID,nTableID);
		}

		/// <summary>
		/// 根据菜式的名称取得菜式的详细信息
		/// </summary>
		[WebMethod]
		public structDish GetDishDetailByName(string strDishName)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// The string argument selects the name overload of GetDishDetail; GetDishDetailByID
			// below uses the int overload.
			return WDSManage.GetDishDetail(strDishName);
		}

		/// <summary>
		/// 根据菜式的ID取得菜式的详细信息
		/// </summary>
		[WebMethod]
		public structDish GetDishDetailByID(int nDishID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishDetail(nDishID);
		}
		/// <summary>
		/// 根据菜式类型ID,取得此菜式类型中的所有菜式
		/// </summary>
		[WebMethod]
		public DataSet GetDishListByDishClass(int nDishClassID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishListByDishClass(nDishClassID).DataSet;
		}
		/// <summary>
		/// 根据订单的ID取得订单的详细信息列表
		/// </summary>
		[WebMethod]
		public DataSet GetOrderDetailList(int nOrderID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetClientOrderDetail(nOrderID).DataSet;
		}
		[WebMethod]
		public structOrder GetOrderDetail(int nOrderID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetOrderDetailByOrderID(nOrderID);
		}
		/// <summary>
		/// 当点菜员确定增加菜式时发送命令到服务器
		/// </summary>
		[WebMethod]
		public void AddNewOrder(structOrder OrderObj,DataSet DataSetOrderDetail)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// Only the first table of the DataSet is used. A null DataSet raises
			// NullReferenceException, and one with no tables raises IndexOutOfRangeException;
			// either reaches the client as a SOAP fault.
			WDSManage.AddNewOrder(OrderObj,DataSetOrderDetail.Tables[0]);
		}
		[WebMethod]
		public void DelayOrder(structOrder OrderObj,DataSet DataSetOrderDetail)
		{
			CWDSManage WDSManage=new CWDSManage();	
			// Same pattern as AddNewOrder: the order header plus the first detail table.
			WDSManage.DelayOrder(OrderObj,DataSetOrderDetail.Tables[0]);
		}
		[WebMethod]
		public void DelayToPrint(structOrder OrderObj,DataSet DataSetOrderDetail)
		{
			CWDSManage WDSManage=new CWDSManage();	
			WDSManage.DelayToPrint(OrderObj,DataSetOrderDetail.Tables[0]);
		}
		[WebMethod]
		public void Hasten(structOrder OrderObj,DataSet DataSetOrderDetail)
		{
			CWDSManage WDSManage=new CWDSManage();	
			WDSManage.Hasten(OrderObj,DataSetOrderDetail.Tables[0]);
		}
		/// <summary>
		/// 取得顶级菜式类型
		/// </summary>
		[WebMethod]
		public DataSet GetTopClass()
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetTopDishClass().DataSet;
		}

		/// <summary>
		/// 取得菜式类型ID的子类型
		/// </summary>
		[WebMethod]
		public DataSet GetDishClassByParentID(int nDishClassID)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishClassByParentID(nDishClassID).DataSet; 
		}

		/// <summary>
		/// 根据菜式类型的名称取得菜式类型ID
		/// </summary>
		[WebMethod]
		public int GetDishClassIDByName(string strDishClassName)
		{
			CWDSManage WDSManage=new CWDSManage();	
			return WDSManage.GetDishClassIDByName(strDishClassName); 
		}

        [WebMethod]
        public DataSet GetUserList()
        {
            CUserSystem UserSystem = new CUserSystem();
            return UserSystem.GetUserList().DataSet;
        }
        /// <summary>
        /// The static field is shared by every request in the worker process and is not stored
        /// anywhere, so it returns to zero when the application domain restarts.
        /// </summary>
        static public int m_nLoginUserCount=0;//用来记录登入的用户数量,最多为3个,当用户改名后需要重新进行设定
        [WebMethod]
        public int CheckUser(string strLoginName,string strPassword)
        {
            CUserSystem UserSystem=new CUserSystem();
            // A result above zero counts as a valid login; zero or a negative value is treated as
            // failure.
            int Result=UserSystem.LoginSystem(strLoginName,strPassword);
            
            if(Result>0)
            {
                // Example: with the counter at 2, a valid login raises it to 3 and returns 1; the
                // next valid login finds 3 and returns 3 without counting.
                if(m_nLoginUserCount<3)
                {
                    m_nLoginUserCount++;
                    return 1;
                }
                else
                {
                    return 3;  
                }
            }
            else
            {
                // Code 2 means bad credentials and is returned whatever the counter holds.
                return 2;
            }
        }
        [WebMethod]
        public void LogOut()
        {
            // LogOut carries no user identity, so any call lowers the counter; the check keeps it
            // from going below zero.
            if(m_nLoginUserCount>0)
            {
                m_nLoginUserCount--;
            }
        }
    }
}
