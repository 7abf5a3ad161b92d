/*
 * Read-only business layer for the Departments table. The constructor fetches IDepartments from
 * the application's service container, and GetAllList forwards to its GetList with an empty
 * filter, returning the DataSet as it comes.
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
    /// 对表Departments的业务逻辑处理
    /// </summary>
    public class DepartmentsBll
    {
        private readonly IDepartments dal = null;

        public DepartmentsBll(IApplication ia)
        {
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IDepartments));
            if (obj != null)
            {
                dal = obj as IDepartments;
            }
        }

        /// <summary>
        /// 获得所有数据
        /// </summary>
        public DataSet GetAllList()
        {
            return dal.GetList("");
        }
    }
}
