/*
 * Business rules for dishes, built on CDishDataAccess. The class reads the unit, taste and
 * cooking-method lists, reads one dish by ID or by name, adds and edits dishes with duplicate
 * checks, deletes them and switches a dish between the Lack and Normal states. The duplicate
 * checks and the name lookup read the full dish list through ReadDishList and scan it in memory
 * before any write. AddDish and ModifyDish report a duplicate by returning
 * CCommonDeclare.SameObject instead of an ID, so callers must compare the result with that value.
 */
namespace PELVAVIO.WDS.WDSManage
{
	using System;
	using System.Data;

	using PELVAVIO.Common.ErrorSystem;
	using PELVAVIO.WDS.Common;

	public class CDishBusiness
	{
		#region CDishBusiness
		public CDishBusiness()
		{
		}
		#endregion

		#region 菜品 - 读取菜品单位列表
		/// <summary>
		/// 读取菜品单位列表
		/// </summary>
		/// <returns>菜品单位信息集合</returns>
		internal DataTable ReadAllDishUnit()
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			return DishDA.SelectDishUnit(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 口味 - 读取口味列表
		/// <summary>
		/// 读取口味列表
		/// </summary>
		/// <returns>口味信息集合</returns>
		internal DataTable ReadTasteList()
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			return DishDA.SelectTaste(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 做法 - 读取做法列表
		/// <summary>
		/// 读取做法列表
		/// </summary>
		/// <returns>做法信息集合</returns>
		internal DataTable ReadCookTypeList()
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			return DishDA.SelectCookType(CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 菜品 - 读取菜品详情
		/// <summary>
		/// 读取菜品详情
		/// </summary>
		/// <param name="nDishID">菜品编号</param>
		/// <returns>菜品结构</returns>
		internal structDish ReadDishDetail(int nDishID)
		{
			structDish DishObj = new structDish();
			try
			{
				CDishDataAccess DishDA = new CDishDataAccess();
				// SelectDish takes a dish ID and a class ID. Here the class ID is
				// CCommonDeclare.UndefineNumber, while ReadDishByDishClass passes the two the
				// other way round.
				DataTable dtDish = DishDA.SelectDish(nDishID, CCommonDeclare.UndefineNumber).Tables[0];
				// No matching row leaves the default struct, so callers see a zero DishID rather
				// than an error.
				if (dtDish.Rows.Count != 0)
				{
					//菜品编号
					DishObj.DishID = Convert.ToInt32(dtDish.Rows[0]["DishID"]);
					//菜品编码
					DishObj.DishCode = Convert.ToInt32(dtDish.Rows[0]["DishCode"]);
					//菜名
					DishObj.DishName = dtDish.Rows[0]["DishName"].ToString();
					//菜名拼音
					DishObj.DishPY = dtDish.Rows[0]["DishPY"].ToString();
					//菜品价格
					DishObj.DishPrice = Convert.ToDecimal(dtDish.Rows[0]["DishPrice"]);
					//菜品描述
					DishObj.DishDescription = dtDish.Rows[0]["DishDescription"].ToString();
					//菜品分类编号
					DishObj.DishClass.DishClassID = Convert.ToInt32(dtDish.Rows[0]["DishClassID"]);
					//菜品分类名称
					DishObj.DishClass.DishClassName = dtDish.Rows[0]["DishClassName"].ToString();
					//菜品单位编号
					DishObj.DishUnit.DishUnitID = Convert.ToInt32(dtDish.Rows[0]["DishUnitID"]);
					//菜品单位名称
					DishObj.DishUnit.DishUnitName = dtDish.Rows[0]["DishUnitName"].ToString();
					//菜品状态编号
					DishObj.DishStatus.DishStatusID = Convert.ToInt32(dtDish.Rows[0]["DishStatusID"]);
					//菜品状态名称
					DishObj.DishStatus.DishStatusName = dtDish.Rows[0]["DishStatusName"].ToString();
					//菜品规格
					DishObj.Specification = Convert.ToInt32(dtDish.Rows[0]["Specification"]);
					//是否参与打折
					DishObj.Abate = Convert.ToInt32(dtDish.Rows[0]["Abate"]);
				}
			}
			catch(Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadDishDetail"); 
			}
			return DishObj;
		}

		/// <summary>
		/// 读取菜品详情
		/// </summary>
		/// <param name="strDishName">菜名</param>
		/// <returns>菜品结构</returns>
		internal structDish ReadDishDetail(string strDishName)
		{
			structDish DishObj = new structDish();
			try
			{
				CDishDataAccess DishDA = new CDishDataAccess();
				// The name lookup loads the full dish list and filters it with DataTable.Select
				// rather than asking the database for one name. If names repeat, the first match
				// wins.
				DataTable dtDish = this.ReadDishList();
				// Single quotes are doubled so the name fits inside the filter literal: Chef's
				// Rice becomes DishName = 'Chef''s Rice'. A null name is concatenated as empty
				// text, giving DishName = '', which matches only dishes with an empty name.
				string strFilterName = (strDishName == null) ? null : strDishName.Replace("'", "''");
				DataRow [] row = dtDish.Select("DishName = '" + strFilterName + "'");
				if (row.Length != 0)
				{
					//菜品编号
					DishObj.DishID = Convert.ToInt32(row[0]["DishID"]);
					//菜品编码
					DishObj.DishCode = Convert.ToInt32(row[0]["DishCode"]);
					//菜名
					DishObj.DishName = row[0]["DishName"].ToString();
					//菜名拼音
					DishObj.DishPY = row[0]["DishPY"].ToString();
					//菜品价格
					DishObj.DishPrice = Convert.ToDecimal(row[0]["DishPrice"]);
					//菜品描述
					DishObj.DishDescription = row[0]["DishDescription"].ToString();
					//菜品分类编号
					DishObj.DishClass.DishClassID = Convert.ToInt32(row[0]["DishClassID"]);
					//菜品分类名称
					DishObj.DishClass.DishClassName = row[0]["DishClassName"].ToString();
					//菜品单位编号
					DishObj.DishUnit.DishUnitID = Convert.ToInt32(row[0]["DishUnitID"]);
					//菜品单位名称
					DishObj.DishUnit.DishUnitName = row[0]["DishUnitName"].ToString();
					//菜品状态编号
					DishObj.DishStatus.DishStatusID = Convert.ToInt32(row[0]["DishStatusID"]);
					//菜品状态名称
					DishObj.DishStatus.DishStatusName = row[0]["DishStatusName"].ToString();
					//菜品规格
					DishObj.Specification = Convert.ToInt32(row[0]["Specification"]);
					//是否参与打折
					DishObj.Abate = Convert.ToInt32(row[0]["Abate"]);
				}
			}
			catch(Exception exp)
			{
				CErrorProcess.WriteError(exp.Message, this.GetType().ToString(), "ReadDishDetail"); 
			}
			return DishObj;
		}
		#endregion

		#region 菜品 - 读取菜品
		/// <summary>
		/// 读取菜品
		/// </summary>
		/// <returns>菜品信息集合</returns>
		internal DataTable ReadDishList()
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			return DishDA.SelectDish(CCommonDeclare.UndefineNumber, CCommonDeclare.UndefineNumber).Tables[0];
		}
		#endregion

		#region 菜品 - 根据菜品分类读取菜品
		/// <summary>
		/// 根据菜品分类读取菜品
		/// </summary>
		/// <param name="nDishClassID">菜品分类编号</param>
		/// <returns>菜品信息集合</returns>
		internal DataTable ReadDishByDishClass(int nDishClassID)
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			return DishDA.SelectDish(CCommonDeclare.UndefineNumber, nDishClassID).Tables[0];
		}	
		#endregion

		#region 菜品 - 添加菜品
		/// <summary>
		/// 添加菜品
		/// </summary>
		/// <param name="DishObj">新菜品结构</param>
		/// <returns>成功标志</returns>
		internal int AddDish(structDish DishObj)
		{
			//读取菜品信息
			DataTable dt = this.ReadDishList();
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				// A new dish is rejected if either its name or its code already exists. Only the
				// new name is trimmed, and the match is case-sensitive, so input ' Rice ' matches
				// a stored 'Rice' but 'rice' does not. Codes are compared as text. A null DishName
				// throws at Trim before anything is written.
				if((dt.Rows[i]["DishName"].ToString() == DishObj.DishName.Trim()) ||
					(dt.Rows[i]["DishCode"].ToString() == DishObj.DishCode.ToString()))
				{
					return CCommonDeclare.SameObject;
				}
			}
			CDishDataAccess DishDA = new CDishDataAccess();
			// The description is always stored empty for a new dish, whatever the caller put in
			// DishObj.
			DishObj.DishDescription = "";

			// The result is whatever InsertDish returns; callers tell a duplicate apart by
			// comparing it with CCommonDeclare.SameObject.
			return DishDA.InsertDish(DishObj);		//添加菜品
		}
		#endregion

		#region 菜品 - 修改菜品
		/// <summary>
		/// 修改菜品
		/// </summary>
		/// <param name="DishObj">菜品结构</param>
		/// <returns>成功标志</returns>
		internal int ModifyDish(structDish DishObj)
		{
			//读取菜品信息
			DataTable dt = this.ReadDishList();
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				// Unlike AddDish, only the name is checked here, and the code is not compared. The
				// dish's own row is skipped by ID, so saving a dish with its unchanged name is
				// allowed.
				if(dt.Rows[i]["DishName"].ToString() == DishObj.DishName.Trim() 
					&& Convert.ToInt32(dt.Rows[i]["DishID"]) != DishObj.DishID)
				{
					return CCommonDeclare.SameObject;
				}
			}
			//修改菜品
			CDishDataAccess DishDA = new CDishDataAccess();
			DishDA.UpdateDish(DishObj);
			// On success the existing DishID is returned, since no new row is created.
			return DishObj.DishID;
		}
		#endregion 

		#region 菜品 - 删除菜品
		/// <summary>
		/// 删除菜品
		/// </summary>
		/// <param name="nDishID">菜品编号</param>
		internal void DeleteDish(int nDishID)
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			DishDA.DeleteDish(nDishID);
		}
		#endregion

		#region 菜品 - 缺货
		/// <summary>
		/// 缺货
		/// </summary>
		/// <param name="nDishID">菜品编号</param>
		internal void LackDish(int nDishID)
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			// LackDish and FullDish differ only in the enumDishStatus value, which is converted to
			// int and passed to UpdateDishStatus.
			DishDA.UpdateDishStatus(nDishID, Convert.ToInt32(enumDishStatus.Lack));
		}
		#endregion

		#region 菜品 - 恢复供应
		/// <summary>
		/// 恢复供应
		/// </summary>
		/// <param name="nDishID">菜品编号</param>
		internal void FullDish(int nDishID)
		{
			CDishDataAccess DishDA = new CDishDataAccess();
			DishDA.UpdateDishStatus(nDishID, Convert.ToInt32(enumDishStatus.Normal));
		}
		#endregion
	}
}
