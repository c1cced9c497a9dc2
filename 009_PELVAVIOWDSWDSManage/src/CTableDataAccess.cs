/*
 * Wraps one stored procedure for each operation on tables, table types, table statuses,
 * table-order links and areas. Every call uses the connection string inherited from
 * CDataAccessBase. Each method follows the same pattern: it builds an object array of values,
 * calls CSqlHelper, and on any exception writes the message, the class name and the method name
 * through CErrorProcess instead of rethrowing. Callers therefore see a failure only as a default
 * result: 0 from the insert methods, an empty DataSet from the select methods, and nothing at all
 * from the void methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using PELVAVIO.WDS.Common;
using PELVAVIO.Common.DataAccess;
using PELVAVIO.Common.ErrorSystem;
namespace PELVAVIO.WDS.WDSManage
{
	/// <summary>
	/// Э╟╠Мох
	/// </summary>
	public class CTableDataAccess:CDataAccessBase
	{
		public CTableDataAccess()
		{

		}

		#region ╠Мох©Л
		/// <summary>
		/// ©╡╤з╠Мох
		/// </summary>
		/// <param name="TableObj">╠Мо©ий©╟</param>
		/// <returns></returns>
		internal int InsertTable(structTable TableObj)
		{
			// Stays 0 if anything in the try throws, so a result of 0 means no table ID was
			// obtained.
			int nTableID=0;
			try
			{
				// The values carry no names and go by position, so the index order here has to
				// match the parameter order of TableInsert.
				object[] objParam=new object[4];
				// Trim strips leading and trailing white space before the name is stored. A null
				// TableName throws here, and the catch below handles it like any database error.
				objParam[0]=TableObj.TableName.Trim();
				objParam[1]=TableObj.PersonLimit;
				// The enum is sent as its underlying int value.
				objParam[2]=(int)TableObj.TableType;
                objParam[3]=TableObj.Area.AreaID;
				// ExecuteScalar yields the first column of the first row. Convert.ToInt32 turns a
				// null result into 0. A DBNull or non-numeric result throws, reaches the catch and
				// also leaves 0.
				nTableID=System.Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString,
					"TableInsert",objParam));
			}
			catch(System.Exception ex)
			{
				// The exception is logged, not rethrown, so the only sign of failure the caller
				// gets is the 0 return value.
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"InsertTable");
			}
			return nTableID;
		}

		/// <summary>
		/// ©ф╕ф╠Мо©(╦Цй╧ст╕ф╣╡ГКНца©в©С╩Ч╬к 0 нб╖м╩ó Null),
		///		┐Опк╗©©ф╕ф╡Ь 0 нб╖м╩ó 1 нб╖м╩ó╣╡Ь 0 ╡Ж╠Мох©Л╗втстф╣╡ГКНц║Ш╣д.
		/// </summary>
		/// <param name="TableObj">╠Мо©ий©╟</param>
		/// <returns></returns>
		internal void UpdateTable(structTable TableObj)
		{
			try
			{
				// Same fields as InsertTable, with the table ID placed first to select the row
				// that TableUpdate changes.
				object[] objParam=new object[5];
				objParam[0]=TableObj.TableID;
				objParam[1]=TableObj.TableName;
				objParam[2]=TableObj.PersonLimit;
				objParam[3]=(int)TableObj.TableType;
                objParam[4]=TableObj.Area.AreaID;
				// ExecuteNonQuery's affected-row count is discarded, so an ID that matches no row
				// looks the same as a successful update.
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"TableUpdate",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"UpdateTable");
			}
		}

		/// <summary>
		/// ©чнГ©Ч╨й╠Мо©
		/// </summary>
		/// <param name="nTableID">╠Мо ID</param>
		/// <returns></returns>
		internal void DeleteTable(int nTableID)
		{
			try
			{
				object[] objParam=new object[1];
				objParam[0]=nTableID;
				CSqlHelper.ExecuteNonQuery(m_ConnectionString, "TableDelete", objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"DeleteTable");
			}
		}

		/// <summary>
		/// S©╦╠Мо©
		/// </summary>
		/// <returns></returns>
        internal DataSet SelectTable(int nTableID, int nTableStatusID, int AreaID)
		{
			// Created before the try so that a failed query returns an empty DataSet rather than
			// null.
			DataSet ds= new DataSet();
            try
            {
                object[] objParam = new object[3];
                objParam[0] = nTableID;
                objParam[1] = nTableStatusID;
                objParam[2] = AreaID;
                // This overload sends three filters to TableSelect. The two-argument overload
                // below uses TableClientSelect instead, and both log failures under the same name,
                // SelectTable.
                ds=CSqlHelper.ExecuteDataset(m_ConnectionString,"TableSelect",objParam);
            }
            catch (System.Exception ex)
            {
                CErrorProcess.WriteError(ex.Message, GetType().ToString(), "SelectTable");
            }
			return ds;
		}

		/// <summary>
		/// S©╦╠Мо©
		/// </summary>
		/// <param name="nTableStatusID">╠Мо╫┤╠м╪Л</param>
		/// <returns></returns>
        internal DataSet SelectTable(int nTableStatusID, int AreaID)
		{
			DataSet ds= new DataSet();
			try
			{
				object[] objParam=new object[2];
				objParam[0]=nTableStatusID;
                objParam[1]=AreaID;
				ds=CSqlHelper.ExecuteDataset(m_ConnectionString,"TableClientSelect",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"SelectTable");
			}
			return ds;
		}

		/// <summary>
		/// ©ф╕ф╠Мо©╫┤╠м╪Л,╕ц║Ю╗ф╫┤╠м╪ЛкЄ╫╙╤Х╠Мо©
		/// </summary>
		/// <param name="nTableID">╠Мо©ID</param>
		/// <param name="nTableIDStatusID">╠Мо╫┤╠м╪ЛID</param>
		/// <returns></returns>
		internal void UpdateTableStatus(int nTableID,int nTableIDStatusID)
		{
			try
			{
				object[] objParam=new object[2];
				objParam[0]=nTableID;
				objParam[1]=nTableIDStatusID;
				// Sends only the ID and the new status, so a status change needs no full
				// structTable.
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"TableStatusUpdate",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"UpdateTableStatus");
			}
		}
		#endregion

		#region ╠Мо©╫┤╠м╪Л
		/// <summary>
		/// S©╦╠Мо╕Б©╥ID
		/// </summary>
		/// <param name="nTableTypeID">╠Мо╕Б©╥ID</param>
		/// <returns></returns>
		internal DataSet SelectTableType(int nTableTypeID)
		{
			DataSet ds= new DataSet();
			try
			{
				object[] objParam=new object[1];
				objParam[0]=nTableTypeID;
				ds=CSqlHelper.ExecuteDataset(m_ConnectionString,"TableTypeSelect",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"SelectTableType");
			}
			return ds;
		}
		#endregion

		#region ╠Мо╕Б©╥
		/// <summary>
		/// S©╦╠Мо╫┤╠м╪Л
		/// </summary>
		/// <param name="nTableStatusID">╠Мо╫┤╠м╪ЛID</param>
		/// <returns></returns>
		internal DataSet SelectTableStatus(int nTableStatusID)
		{
			DataSet ds= new DataSet();
			try
			{
				object[] objParam=new object[1];
				objParam[0]=nTableStatusID;
				ds=CSqlHelper.ExecuteDataset(m_ConnectionString,"TableStatusSelect",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"SelectTableStatus");
			}
			return ds;
		}
		#endregion
		

		#region ╠Мо╠╬р╮
		/// <summary>
		/// ©ь╠мо╠╬р╮
		/// </summary>
		/// <param name="nTableID">╠Мо©ID</param>
		/// <param name="nOrderID">╠╬р╮ID</param>
		/// <returns></returns>
		internal void SetTableOrder(int nTableID,int nOrderID)
		{
			try
			{
				object[] objParam=new object[2];
				objParam[0]=nTableID;
				objParam[1]=nOrderID;
				// Links a table to an order through the SetTableOrder procedure. Like the other
				// void methods, it gives the caller no sign of success or failure.
				CSqlHelper.ExecuteNonQuery(m_ConnectionString,"SetTableOrder",objParam);
			}
			catch(System.Exception ex)
			{
				CErrorProcess.WriteError(ex.Message,GetType().ToString(),"SetTableOrder");
			}
		}
		#endregion


        #region ╠Мо╛╥╟сха
        internal int InsertArea(structArea AreaObj)
        {
            // Follows the same rule as nTableID in InsertTable: 0 is returned when the insert
            // fails.
            int nAreaID=0;
            try
            {
                object[] objParam=new object[2];
                objParam[0]=AreaObj.AreaName;
                objParam[1]=AreaObj.UserArea;
                // Unlike InsertTable, this sends the area name without trimming.
                nAreaID=System.Convert.ToInt32(CSqlHelper.ExecuteScalar(m_ConnectionString,
                    "AreaInsert",objParam));
            }
            catch(System.Exception ex)
            {
                CErrorProcess.WriteError(ex.Message,GetType().ToString(),"InsertArea");
            }
            return nAreaID;
        }

        internal DataSet SelectArea(int nAreaID,int nUserArea)
        {
            DataSet ds= new DataSet();
            try
            {
                object[] objParam=new object[2];
                objParam[0]=nAreaID;
                objParam[1]=nUserArea;
                // Both values go to AreaSelect as filters. What a zero in either one selects is
                // decided by the procedure, not here.
                ds=CSqlHelper.ExecuteDataset(m_ConnectionString,"AreaSelect",objParam);
            }
            catch(System.Exception ex)
            {
                CErrorProcess.WriteError(ex.Message,GetType().ToString(),"SelectArea");
            }
            return ds;
        }
        internal void UpdateArea(structArea AreaObj)
        {
            try
            {
                object[] objParam=new object[3];
                objParam[0]=AreaObj.AreaID;
                objParam[1]=AreaObj.AreaName;
                objParam[2]=AreaObj.UserArea;
                CSqlHelper.ExecuteNonQuery(m_ConnectionString,"AreaUpdate",objParam);
            }
            catch(System.Exception ex)
            {
                CErrorProcess.WriteError(ex.Message,GetType().ToString(),"UpdateArea");
            }
        }
        internal void DeleteArea(int nAreaID)
        {
            try
            {
                object[] objParam=new object[1];
                objParam[0]=nAreaID;
                // A failed delete is only logged; the caller is not told.
                CSqlHelper.ExecuteNonQuery(m_ConnectionString,"AreaDelete",objParam);
            }
            catch(System.Exception ex)
            {
                CErrorProcess.WriteError(ex.Message,GetType().ToString(),"DeleteArea");
            }
        }
        #endregion
    }
}
