/*
 * Business layer over the PullSDK IBioTemplate data-access object, which the constructor looks up
 * from the IApplication service locator. Each method forwards to that object when it was found.
 * When it was not, the int-returning methods give m_errorNo and the list-returning ones give null,
 * so callers can tell a missing data layer from a real result.
 */
using System;
using System.Collections.Generic;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.IDAL.PullSDK;
using OBMEVAN.Framework;

namespace OBMEVAN.Data.BLL.PullSDK
{
    public class BioTemplateBll
    {
        private IApplication _ia = null;
        /// <summary>
        /// Returned by the int methods when dal is null, so -999 signals that no data layer was
        /// available rather than a count or status from it.
        /// </summary>
        private int m_errorNo = -999;
        private readonly IBioTemplate dal = null;

        public BioTemplateBll(IApplication ia)
        {
            _ia = ia;
            // Resolves the PullSDK interface, not the IDAL one used by BioTemplateBLL; dal stays
            // null if the lookup returns nothing or another type, and each method checks for that
            // before use.
            Object obj = ia.GetService(typeof(IBioTemplate));
            if (obj != null)
            {
                dal = obj as IBioTemplate;
            }
        }

        #region 基本操作
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(ObjBioTemplate model)
        {
            if (dal != null)
            {
                return dal.Add(model);
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 增加一批数据到BioTemplate表中，原子操作，要么全部成功，要么全部失败
        /// </summary>
        public int Add(List<ObjBioTemplate> list)
        {
            if (dal != null)
            {
                return dal.Add(list);
            }
            else
            {
                return m_errorNo;
            }
        }
        
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<ObjBioTemplate> GetList(ref int ret)
        {
            if (dal != null)
            {
                // ret is passed by reference to the data layer, which may set it; when dal is null
                // it is left unchanged and null is returned.
                return dal.GetList(ref ret);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得某个表中的数据列表
        /// </summary>
        public List<ObjBioTemplate> GetList(string filter, string options, ref int ret)
        {
            if (dal != null)
            {
                return dal.GetList(filter, options, ref ret);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得某个表中的数据列表
        /// </summary>
        public List<ObjBioTemplate> GetList(string filter, string options, BioTemplateType bioType, ref int ret)
        {
            if (dal != null)
            {
                return dal.GetList(filter, options, bioType, ref ret);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得BioTemplate表中的数据条数
        /// </summary>
        public int GetAllCount()
        {
            if (dal != null)
            {
                // Both GetAllCount overloads share the -999 fallback, so a negative result should
                // be checked before it is used as a count.
                return dal.GetAllCount();
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 获得某个字段中的数据条数
        /// </summary>
        public int GetAllCount(string filter, string options)
        {
            if (dal != null)
            {
                return dal.GetAllCount(filter, options);
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除一条BioTemplate表中的记录
        /// </summary>
        public int Delete(ObjBioTemplate model)
        {
            if (dal != null)
            {
                return dal.Delete(model);
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 批量删除BioTemplate表中的记录
        /// </summary>
        public int Delete(List<ObjBioTemplate> list)
        {
            if (dal != null)
            {
                return dal.Delete(list);
            }
            else
            {
                return m_errorNo;
            }
        }

        /// <summary>
        /// 删除BioTemplate中的所有数据
        /// </summary>
        
        public int Delete()
        {
            if (dal != null)
            {
                // The parameterless overload forwards a clear-all request and returns the data
                // layer's result, or -999 when dal is null.
                return dal.Delete();
            }
            else
            {
                return m_errorNo;
            }
        }
#endregion 
    }
}
