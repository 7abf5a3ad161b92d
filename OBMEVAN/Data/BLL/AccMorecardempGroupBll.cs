/*
 * Business layer for the AccMorecardempGroup table with no logic of its own. The constructor
 * fetches the IAccMorecardempGroup data layer once from the application's service container, and
 * each public method forwards to it. List reads come back as a DataSet. GetModelList turns the
 * first table of that set into models by passing each row to the data layer's DataConvert.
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
    /// 对表AccMorecardempGroup的业务逻辑处理
    /// </summary>
    public class AccMorecardempGroupBll
    {
        /// <summary>
        /// Set only in the constructor. It stays null when the service is absent or is not an
        /// IAccMorecardempGroup, because the as cast then yields null.
        /// </summary>
        private readonly IAccMorecardempGroup dal = null;

        public AccMorecardempGroupBll(IApplication ia)
        {
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IAccMorecardempGroup));
            if (obj != null)
            {
                dal = obj as IAccMorecardempGroup;
            }
        }

        /// <summary>
        /// 是否存在该组名
        /// </summary>
        public bool Exists(string name)
        {
            return dal.Exists(name);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(AccMorecardempGroup model)
        {
            return dal.Add(model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(AccMorecardempGroup model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int id)
        {
            return dal.Delete(id);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public AccMorecardempGroup GetModel(int id)
        {
            return dal.GetModel(id);
        }

        /// <summary>
        /// 获得所有数据
        /// </summary>
        public DataSet GetAllList()
        {
            return dal.GetList("");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<AccMorecardempGroup> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is read, and strWhere reaches the data layer
            // unchanged.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        private List<AccMorecardempGroup> DataTableToList(DataTable dt)
        {
            List<AccMorecardempGroup> modelList = new List<AccMorecardempGroup>();
            // Gives one model per row, in row order: 3 rows give a list of 3, and an empty table
            // gives an empty list, not null.
            foreach (DataRow dr in dt.Rows)
            {
                modelList.Add(dal.DataConvert(dr));
            }
            return modelList;
        }
    }
}
