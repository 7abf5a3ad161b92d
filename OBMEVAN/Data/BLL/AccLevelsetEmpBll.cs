/*
 * Business layer for AccLevelsetEmp rows. The constructor resolves the IAccLevelsetEmp data-access
 * service from the application. GetModelList passes strWhere to dal.GetList and turns each row of
 * the first returned table into a model with dal.DataConvert, keeping row order.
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
    /// 对表AccLevelsetEmp的业务逻辑处理
    /// </summary>
    public class AccLevelsetEmpBll
    {
        private readonly IAccLevelsetEmp dal = null;

        public AccLevelsetEmpBll(IApplication ia)
        {
            // If the service is not registered, or is not an IAccLevelsetEmp, dal stays null and
            // GetModelList then throws NullReferenceException.
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IAccLevelsetEmp));
            if (obj != null)
            {
                dal = obj as IAccLevelsetEmp;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<AccLevelsetEmp> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table is read; an empty table gives an empty list.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        private List<AccLevelsetEmp> DataTableToList(DataTable dt)
        {
            List<AccLevelsetEmp> modelList = new List<AccLevelsetEmp>();
            foreach (DataRow dr in dt.Rows)
            {
                modelList.Add(dal.DataConvert(dr));
            }
            return modelList;
        }
    }
}
