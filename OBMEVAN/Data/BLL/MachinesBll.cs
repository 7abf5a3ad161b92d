/*
 * Business layer for the Machines table. The constructor fetches IMachines from the application's
 * service container. GetModelList passes the filter to its GetList, then converts each row of the
 * first result table to a Machines model through the data layer's DataConvert.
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
    /// 对表Machines的业务逻辑处理
    /// </summary>
    public class MachinesBll
    {
        /// <summary>
        /// Stays null when the container has no IMachines service, because the as cast then yields
        /// null.
        /// </summary>
        private readonly IMachines dal = null;

        public MachinesBll(IApplication ia)
        {
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IMachines));
            if (obj != null)
            {
                dal = obj as IMachines;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Machines> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        private List<Machines> DataTableToList(DataTable dt)
        {
            List<Machines> modelList = new List<Machines>();
            foreach (DataRow dr in dt.Rows)
            {
                modelList.Add(dal.DataConvert(dr));
            }
            return modelList;
        }
    }
}
