/*
 * Business layer for the UserInfo table. The constructor fetches IUserInfo from the application's
 * service container, and each method forwards to it. GetList and GetModelList pass the filter and
 * the WithPhoto flag through. GetModelList then builds one UserInfo per row of the first result
 * table via DataConvert.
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
    /// 对表UserInfo的业务逻辑处理
    /// </summary>
    public class UserInfoBll
    {
        private readonly IUserInfo dal = null;

        public UserInfoBll(IApplication ia)
        {
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IUserInfo));
            if (obj != null)
            {
                dal = obj as IUserInfo;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere, bool WithPhoto)
        {
            return dal.GetList(strWhere, WithPhoto);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<UserInfo> GetModelList(string strWhere, bool WithPhoto)
        {
            DataSet ds = dal.GetList(strWhere, WithPhoto);
            List<UserInfo> modelList = new List<UserInfo>();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                modelList.Add(dal.DataConvert(dr));
            }
            return modelList;
        }

        /// <summary>
        /// 更新字段
        /// </summary>
        public int UpdateFields(string FieldValues, string filter)
        {
            // Both strings reach the data layer unchanged, and the count it returns is passed back
            // as is.
            return dal.UpdateFields(FieldValues, filter);
        }
    }
}
