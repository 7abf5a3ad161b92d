/*
 * Business layer for AccMorecardGroup rows. The constructor resolves the IAccMorecardGroup
 * data-access service from the application. GetModelList passes strWhere to dal.GetList and
 * converts each row of the first returned table with dal.DataConvert, keeping row order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Framework;

namespace OBMEVAN.Data.BLL
{
    /// <summary>
    /// 对表AccMorecardGroup的业务逻辑处理
    /// </summary>
    public class AccMorecardGroupBll
    {
        private readonly IAccMorecardGroup dal = null;

        public AccMorecardGroupBll(IApplication ia)
        {
            // If the service is not registered, or is not an IAccMorecardGroup, dal stays null and
            // GetModelList then throws NullReferenceException.
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IAccMorecardGroup));
            if (obj != null)
            {
                dal = obj as IAccMorecardGroup;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<AccMorecardGroup> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is read; an empty table gives an empty list.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        private List<AccMorecardGroup> DataTableToList(DataTable dt)
        {
            List<AccMorecardGroup> modelList = new List<AccMorecardGroup>();
            foreach (DataRow dr in dt.Rows)
            {
                modelList.Add(dal.DataConvert(dr));
            }
            return modelList;
        }
    }
}
