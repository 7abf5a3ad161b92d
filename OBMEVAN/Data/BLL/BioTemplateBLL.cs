/*
 * Business layer for BioTemplate rows, the shared store for fingerprint, finger-vein and face
 * templates. The constructor gets an IBioTemplate data-access object from the IApplication service
 * locator, and most methods pass straight through to it. The rest convert between BioTemplate rows
 * and the device-side Template, FingerVein and FaceTemp objects. The Add and Update overloads turn
 * those objects into rows before writing, while the BiotemplateTo... methods turn rows back into
 * device objects, with template bytes held as Base64 text in TemplateData. Query helpers build SQL
 * where-fragments and map the first returned DataTable to models through DataTableToList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Framework;
using System.Data;
using OBMEVAN.Data.BLL.PullSDK;

namespace OBMEVAN.Data.BLL
{
    /// <summary>
    ///对表BioTemplate的业务逻辑处理
    /// </summary>
    public class BioTemplateBLL
    {
        private IApplication _ia = null;
        /// <summary>
        /// Data-access object that every operation goes through; it stays null when the service is
        /// missing or is not an IBioTemplate.
        /// </summary>
        private readonly IBioTemplate dal = null;
        public BioTemplateBLL(IApplication ia)
        {
            _ia=ia;
            Object obj = ia.GetService(typeof(OBMEVAN.Data.IDAL.IBioTemplate));
            if (obj != null)
            {
                dal = obj as IBioTemplate;
            }
        }
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        public bool Exists(string BadgeNumber, int BioType,
            string Version, int TemplateNO, int TemplateNOIndex, int ID)
        {
            return dal.Exists(BadgeNumber, BioType, Version, TemplateNO, TemplateNOIndex, ID);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(OBMEVAN.Data.Model.BioTemplate model)
        {
            // A null model returns 0 without reaching the data layer; otherwise the result is
            // whatever dal.Add reports.
            return model == null ? 0 : dal.Add(model);
        }

        /// <summary>
        /// 增加一批数据，原子操作，要么全部成功，要么全部失败
        /// </summary>
        public int Add(List<OBMEVAN.Data.Model.BioTemplate> lstBioTemplate)
        {
            // Null or empty batches return 0 and are never sent to the data layer, so the atomic
            // batch insert only runs with at least one row.
            return (null == lstBioTemplate || lstBioTemplate.Count <= 0)
                ? 0 : dal.Add(lstBioTemplate);
        }

        /// <summary>
        /// 增加一批数据,仅上传模版用
        /// </summary>
        /// <param name="lstOldTemplate"></param>
        /// <returns></returns>
        public int Add(List<object> lstOldTemplate)
        {
            BioTemplate model = new BioTemplate();
            int iRet = 0;
            // Each object is converted according to its runtime type and written with its own Add
            // call, so this batch is not one atomic insert; the result is the sum of the per-row
            // results, and objects of any other type are skipped.
            foreach (object o in lstOldTemplate)
            {
                model = new BioTemplate();
                if (o is OBMEVAN.Data.Model.Template)
                {
                    OBMEVAN.Data.Model.Template fpTmp = (OBMEVAN.Data.Model.Template)o;
                    // A fingerprint is stored only when one of its picture arrays has data; both
                    // branches use the V9 conversion, and the else-if gives one row per Template
                    // even when both arrays are filled.
                    if (fpTmp.BITMAPPICTURE3.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        iRet += Add(model);
                    }
                    else if (fpTmp.BITMAPPICTURE4.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        iRet += Add(model);
                    }
                }
                else if (o is OBMEVAN.Data.Model.FingerVein)
                {
                    OBMEVAN.Data.Model.FingerVein fv = (OBMEVAN.Data.Model.FingerVein)o;
                    model.FingerVeinToBiotemplate(fv);
                    iRet += Add(model);
                }
                else if (o is OBMEVAN.Data.Model.FaceTemp)
                {
                    OBMEVAN.Data.Model.FaceTemp fv = (OBMEVAN.Data.Model.FaceTemp)o;
                    model.FaceTmpToBiotemplate(fv);
                    iRet += Add(model);
                }
            }
            return iRet;
        }
        /// <summary>
        ///  仅用于权限下发模块
        /// </summary>
        /// <param name="lstOldTemplate"></param>
        /// <returns></returns>
        public List<BioTemplate> OldListTemplate2ListBioTemplate(List<object> lstOldTemplate)
        {
            // A null input gives null, not an empty list, so callers must check for it.
            if (null == lstOldTemplate)
            {
                return null;
            }
            List<BioTemplate> lst = new List<BioTemplate>();
            BioTemplate model;
            // Same type dispatch and picture checks as Add(List<object>), but the rows are only
            // collected and never written.
            foreach (object o in lstOldTemplate)
            {
                model = new BioTemplate();
                if (o is OBMEVAN.Data.Model.Template)
                {
                    OBMEVAN.Data.Model.Template fpTmp = (OBMEVAN.Data.Model.Template)o;
                    if (fpTmp.BITMAPPICTURE3.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        lst.Add(model);
                    }
                    else if (fpTmp.BITMAPPICTURE4.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        lst.Add(model);
                    }
                }
                else if (o is OBMEVAN.Data.Model.FingerVein)
                {
                    OBMEVAN.Data.Model.FingerVein fv = (OBMEVAN.Data.Model.FingerVein)o;
                    model.FingerVeinToBiotemplate(fv);
                    lst.Add(model);
                }
                else if (o is OBMEVAN.Data.Model.FaceTemp)
                {
                    FaceTemp fv = (OBMEVAN.Data.Model.FaceTemp)o;
                    model.FaceTmpToBiotemplate(fv);
                    lst.Add(model);
                }
            }
            return lst;
        }

        /// <summary>
        /// BioTemplate整形数据
        /// </summary>
        /// <param name="faceModel"></param>
        /// <returns></returns>
        public int Add(FaceTemp faceModel)
        {
            // FaceId 50 marks a face template made of several fixed-size records, each of which
            // becomes its own row, and all are written as one batch; any other FaceId becomes a
            // single row.
            if (faceModel.FaceId == 50)
            {
                //OLD人脸40条模版，必须切割并合并！
                List<BioTemplate> lst = SplitAMergeFaceTemplate(faceModel);
                return dal.Add(lst);
            }
            else
            {
                BioTemplate model = new BioTemplate();
                model.FaceTmpToBiotemplate(faceModel);
                return dal.Add(model);
            }
        }
        /// <summary>
        /// 处理新面模
        /// </summary>
        /// <param name="faceModel"></param>
        /// <returns></returns>
        protected List<BioTemplate> SplitAMergeFaceTemplate(OBMEVAN.Data.Model.FaceTemp faceModel)
        {
            List<BioTemplate> lst = new List<BioTemplate>();
            BioTemplate model = null;
            // Each record spans 2576 bytes: a 16-byte header followed by up to 2560 bytes of
            // template data.
            int byLen = 2576;
            int byTmpLen = 2560;
            byte[] tmpTem;
            // The loop steps one whole record at a time, so Template is expected to hold complete
            // records; for example, 40 records make 103040 bytes and yield 40 rows.
            for (int i = 0; i < faceModel.Template.Length; i += byLen)
            {
                model = new BioTemplate();
                // A fresh 2560-byte buffer for each record means shorter payloads are zero-padded
                // to the full length before Base64 encoding.
                tmpTem = new byte[byTmpLen];
                // The first two header bytes give the payload length, high byte first: bytes 0x0A
                // and 0x00 give 10*256+0 = 2560.
                int iRealLen = faceModel.Template[i] * 256 + faceModel.Template[i + 1];
                // Copying starts just after the 16-byte header and is capped at 2560 bytes, so a
                // larger stated length cannot run past the buffer.
                Array.Copy(faceModel.Template, i + 16, tmpTem, 0,
                    iRealLen < byTmpLen ? iRealLen : byTmpLen);
                model.BadgeNumber = faceModel.Pin;
                model.UserID = faceModel.UserId;
                model.IsDuress = "0";
                model.TemplateNO = 0;
                // Header byte 4 becomes the record's index within the set, and this is what tells
                // the split rows apart.
                model.TemplateNOIndex = faceModel.Template[i + 4];
                model.ValidFlag = faceModel.Valid.ToString();
                // Every split row gets the same fixed Version, BioType and TemplateNO; only the
                // index and the data differ between rows.
                model.Version = "7";
                model.BioType = 2;
                model.DataFormat = 0;
                model.nOldType = (int)faceModel.FaceType;
                model.TemplateData = Convert.ToBase64String(tmpTem);

                lst.Add(model);
            }
            return lst;
        }

        public List<FaceTemp> BiotemplateToFaceTmpList(List<BioTemplate> bioTemplate)
        {
            List<FaceTemp> lst = new List<FaceTemp>();
            if (bioTemplate == null || bioTemplate.Count <= 0)
                return lst;
            FaceTemp tmp;
            foreach (BioTemplate model in bioTemplate)
            {
                // Rows without a badge number or template data are skipped instead of producing an
                // empty FaceTemp.
                if (null == model || string.IsNullOrWhiteSpace(model.BadgeNumber)
                    || string.IsNullOrWhiteSpace(model.TemplateData))
                {
                    continue;
                }
                tmp = new FaceTemp();
                tmp.Pin = model.BadgeNumber;
                tmp.UserId = model.UserID;
                // The face index goes back into FaceId, reversing the TemplateNOIndex mapping used
                // when splitting.
                tmp.FaceId = model.TemplateNOIndex;
                // ValidFlag must be a numeric string, because Convert.ToInt32 throws on other
                // text.
                tmp.Valid = Convert.ToInt32(model.ValidFlag);
                // nOldType is read through .Value, so a row where it is null throws
                // InvalidOperationException here.
                tmp.FaceType = (byte)model.nOldType.Value;

                if (!string.IsNullOrWhiteSpace(model.TemplateData))
                {
                    tmp.Template = Convert.FromBase64String(model.TemplateData);
                }
                else { continue; }
                lst.Add(tmp);
            }
            return lst;
        }

        public List<FingerVein> BiotemplateToFVTmpList(List<BioTemplate> bioTemplate)
        {
            List<FingerVein> lst = new List<FingerVein>();
            if (bioTemplate == null || bioTemplate.Count <= 0)
                return lst;
            FingerVein tmp;
            foreach (BioTemplate model in bioTemplate)
            {
                if (null == model || string.IsNullOrWhiteSpace(model.BadgeNumber)
                    || string.IsNullOrWhiteSpace(model.TemplateData))
                {
                    continue;
                }
                tmp = new FingerVein();
                tmp.UserID = model.UserID;
                tmp.FingerID = model.TemplateNO;

                tmp.Template = Convert.FromBase64String(model.TemplateData);

                // Size is taken from the decoded byte count, not from any stored length.
                tmp.Size = tmp.Template.Length;
                // Only an IsDuress of "1" maps to duress flag 3; any other value, including null,
                // gives 0.
                tmp.DuressFlag = model.IsDuress == "1" ? 3 : 0;
                tmp.UserCode = model.BadgeNumber;
                tmp.Pin = model.BadgeNumber;
                tmp.Fv_ID_Index = model.TemplateNOIndex;
                lst.Add(tmp);
            }
            return lst;
        }

        public List<Template> BiotemplateToFPTmpList(List<BioTemplate> bioTemplate)
        {
            List<Template> lst = new List<Template>();
            if (bioTemplate == null || bioTemplate.Count <= 0)
                return lst;
            Template tmp;
            bool bExists = false;
            foreach (BioTemplate model in bioTemplate)
            {
                if (null == model || string.IsNullOrWhiteSpace(model.BadgeNumber)
                    || string.IsNullOrWhiteSpace(model.TemplateData))
                {
                    continue;
                }
                // Rows are merged by badge number and finger number. An earlier result for the
                // same pair is looked up so that a version 9 row and a version 10 row can fill
                // TEMPLATE3 and TEMPLATE4 of one Template.
                tmp = lst.FirstOrDefault(T => T.Pin == model.BadgeNumber && T.FINGERID == model.TemplateNO);
                // A found entry counts as existing only if it has a positive USERID and a
                // non-blank Pin; the converters reuse exactly such entries in place, so an
                // existing one must not be added again.
                if (null == tmp || tmp.USERID <= 0 || string.IsNullOrWhiteSpace(tmp.Pin))
                    bExists = false;
                else
                    bExists = true;
                // Versions are matched as the literal strings "9"/"9.0" and "10"/"10.0"; any other
                // version leaves tmp as found, so nothing is added when no entry matched. Example:
                // rows for pin "5", finger 2, versions "9" and "10", UserID 7 give one Template
                // with both arrays set.
                if (model.Version == "9" || model.Version == "9.0")
                    tmp = BiotemplateToV9FPTmp(model, tmp);
                else if (model.Version == "10" || model.Version == "10.0")
                    tmp = BiotemplateToV10FPTmp(model, tmp);
                if (null != tmp && !bExists)
                    lst.Add(tmp);
            }
            return lst;
        }
        public Template BiotemplateToV9FPTmp(BioTemplate bioTemplate, Template templateModel)
        {
            Template tmpTemp;
            
            // The passed Template is reused and updated in place only when it already has a
            // positive USERID and a non-blank Pin; otherwise a new one is built.
            if (null != templateModel && templateModel.USERID > 0
                && !string.IsNullOrWhiteSpace(templateModel.Pin))
                tmpTemp = templateModel;
            else
                tmpTemp = new Template();
            tmpTemp.TEMPLATEID = bioTemplate.ID;
            tmpTemp.Pin = bioTemplate.BadgeNumber;
            tmpTemp.USERID = bioTemplate.UserID;
            // A blank ValidFlag defaults to 1; otherwise it must parse as an integer.
            tmpTemp.Valid = string.IsNullOrWhiteSpace(bioTemplate.ValidFlag) ?
                1 : Convert.ToInt32(bioTemplate.ValidFlag);

            tmpTemp.FINGERID = bioTemplate.TemplateNO;
            // Flag is 3 only when IsDuress trims to "1"; blank or any other value gives 1.
            if (string.IsNullOrWhiteSpace(bioTemplate.IsDuress))
                tmpTemp.Flag = 1;
            else if (bioTemplate.IsDuress.Trim() == "1")
                tmpTemp.Flag = 3;
            else
                tmpTemp.Flag = 1;
            // The Base64 data goes to TEMPLATE3, the array the V9 conversion reads in
            // Add(Template); TemplateData must be valid Base64 or FromBase64String throws.
            tmpTemp.TEMPLATE3 = Convert.FromBase64String(bioTemplate.TemplateData);
            return tmpTemp;

        }

        public Template BiotemplateToV10FPTmp(BioTemplate bioTemplate, Template templateModel)
        {
            Template tmpTemp;
            // Uses the same reuse rule, Valid default and Flag mapping as BiotemplateToV9FPTmp;
            // only the target array differs.
            if (null != templateModel && templateModel.USERID > 0
                && !string.IsNullOrWhiteSpace(templateModel.Pin))
                tmpTemp = templateModel;
            else
                tmpTemp = new Template();
            tmpTemp.TEMPLATEID = bioTemplate.ID;
            tmpTemp.Pin = bioTemplate.BadgeNumber;
            tmpTemp.USERID = bioTemplate.UserID;
            tmpTemp.Valid = string.IsNullOrWhiteSpace(bioTemplate.ValidFlag) ?
                1 : Convert.ToInt32(bioTemplate.ValidFlag);

            tmpTemp.FINGERID = bioTemplate.TemplateNO;
            if (string.IsNullOrWhiteSpace(bioTemplate.IsDuress))
                tmpTemp.Flag = 1;
            else if (bioTemplate.IsDuress.Trim() == "1")
                tmpTemp.Flag = 3;
            else
                tmpTemp.Flag = 1;
            // The data goes to TEMPLATE4, the array the V10 conversion reads in Add(Template).
            tmpTemp.TEMPLATE4 = Convert.FromBase64String(bioTemplate.TemplateData);
            return tmpTemp;

        }

        /// <summary>
        /// BioTemplate，仅指纹用
        /// </summary>
        /// <param name="fingerTemplate"></param>
        public int Add(Template fingerTemplate)
        {
            List<BioTemplate> lst = new List<BioTemplate>();
            BioTemplate model;
            // Each non-null template array produces its own row, V9 from TEMPLATE3 and V10 from
            // TEMPLATE4, and both rows are written as one batch; when both arrays are null, an
            // empty list still goes to dal.Add.
            if (fingerTemplate.TEMPLATE3 != null)
            {
                model = new BioTemplate();
                model.FpTmpV9To2Biotemplate(fingerTemplate);
                lst.Add(model);
            }
            if (fingerTemplate.TEMPLATE4 != null)
            {
                model = new BioTemplate();
                model.FpTmpV10To2Biotemplate(fingerTemplate);
                lst.Add(model);
            }
            return dal.Add(lst);
        }

        /// <summary>
        /// BioTemplate，仅指纹
        /// </summary>
        /// <param name="fingTempList">指纹列表</param>
        /// <returns>成功或失败</returns>
        public int Add(List<Template> fingTempList)
        {
            List<BioTemplate> lst = new List<BioTemplate>();
            BioTemplate model;
            foreach (Template fingerTemplate in fingTempList)
            {
                // Arrays are checked only for null, so an empty array still produces a row; rows
                // from all templates go into one batch, and 0 is returned when none were produced.
                if (fingerTemplate.TEMPLATE3 != null)
                {
                    model = new BioTemplate();
                    model.FpTmpV9To2Biotemplate(fingerTemplate);
                    lst.Add(model);
                }
                if (fingerTemplate.TEMPLATE4 != null)
                {
                    model = new BioTemplate();
                    model.FpTmpV10To2Biotemplate(fingerTemplate);
                    lst.Add(model);
                }
            }
            return (null != lst && lst.Count > 0) ? dal.Add(lst) : 0;
        }

        /// <summary>
        /// BioTemplate 指静脉
        /// </summary>
        /// <param name="fingerVein"></param>
        /// <returns></returns>
        public int Add(FingerVein fingerVein)
        {
            // One finger-vein record becomes one row, written straight through dal.
            BioTemplate model = new BioTemplate();
            model.FingerVeinToBiotemplate(fingerVein);
            return dal.Add(model);
        }



        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(OBMEVAN.Data.Model.BioTemplate model)
        {
            return dal.Update(model);
        }

        /// <summary>
        /// 更新一批数据，原子操作，要么全部成功，要么全部失败
        /// </summary>
        /// <param name="lstmodel"></param>
        /// <returns></returns>
        public int Update(List<BioTemplate> lstmodel)
        {
            return dal.Update(lstmodel);
        }

        /// <summary>
        /// 更新从指纹模板中提取出来的数据
        /// </summary>
        /// <param name="lstOldTemplate"></param>
        /// <returns></returns>
        public int Update(List<Template> lstOldTemplate)
        {
            List<BioTemplate> lst = new List<BioTemplate>();
            BioTemplate model;
            foreach (Template fingerTemplate in lstOldTemplate)
            {
                // Unlike Add(List<Template>), here an array must be both non-null and non-empty to
                // produce a row.
                if (fingerTemplate.TEMPLATE3 != null && fingerTemplate.TEMPLATE3.Length > 0)
                {
                    model = new BioTemplate();
                    model.FpTmpV9To2Biotemplate(fingerTemplate);
                    lst.Add(model);
                }
                if (fingerTemplate.TEMPLATE4 != null && fingerTemplate.TEMPLATE4.Length > 0)
                {
                    model = new BioTemplate();
                    model.FpTmpV10To2Biotemplate(fingerTemplate);
                    lst.Add(model);
                }
            }
            // The converted rows go through Update(List<BioTemplate>) as one batch, and 0 is
            // returned when nothing was converted.
            return (null != lst && lst.Count > 0) ? Update(lst) : 0;
        }

        /// <summary>
        /// 更新一批数据
        /// </summary>
        /// <param name="lstOldTemplate"></param>
        /// <returns></returns>
        public int Update(List<object> lstOldTemplate)
        {
            BioTemplate model = new BioTemplate();
            int iRet = 0;
            // Each object is updated on its own and counted when Update returns true, so the
            // result is the number of successful single-row updates.
            foreach (object o in lstOldTemplate)
            {
                model = new BioTemplate();
                if (o is OBMEVAN.Data.Model.Template)
                {
                    OBMEVAN.Data.Model.Template fpTmp = (OBMEVAN.Data.Model.Template)o;
                    // The two picture checks are independent here, unlike in Add(List<object>),
                    // and both use the V9 conversion on the same model, so a Template with both
                    // pictures is updated twice and can add 2 to the count.
                    if (fpTmp.BITMAPPICTURE3.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        if (Update(model)) iRet++;
                    }
                    if (fpTmp.BITMAPPICTURE4.Length > 0)
                    {
                        model.FpTmpV9To2Biotemplate(fpTmp);
                        if (Update(model)) iRet++;
                    }
                }
                else if (o is OBMEVAN.Data.Model.FingerVein)
                {
                    OBMEVAN.Data.Model.FingerVein fv = (OBMEVAN.Data.Model.FingerVein)o;
                    model.FingerVeinToBiotemplate(fv);
                    if (Update(model)) iRet++;
                }
                else if (o is OBMEVAN.Data.Model.FaceTemp)
                {
                    OBMEVAN.Data.Model.FaceTemp fv = (OBMEVAN.Data.Model.FaceTemp)o;
                    model.FaceTmpToBiotemplate(fv);
                    if (Update(model)) iRet++;
                }
            }
            return iRet;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(int ID)
        {
            return dal.Delete(ID);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteList(List<int> list)
        {
            // Null or empty lists return 0 without calling the data layer.
            if (list != null && list.Count > 0)
                return dal.DeleteList(list);
            else
                return 0;
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeleteUserIDList(List<int> list)
        {
            return dal.DeleteUserIDList(list);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public int DeletePinList(List<string> list)
        {
            return dal.DeletePinList(list);
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public OBMEVAN.Data.Model.BioTemplate GetModel(int ID)
        {
            return dal.GetModel(ID);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public List<BioTemplate> GetModelList(string strWhere)
        {
            // Only the first table of the returned DataSet is mapped.
            DataSet ds = dal.GetList(strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 将数据表转换为List类型
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<BioTemplate> DataTableToList(DataTable dt)
        {
            List<BioTemplate> list = new List<BioTemplate>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                BioTemplate model;
                for (int i = 0; i < rowsCount; i++)
                {
                    // Each row goes through dal.DataRowToModel, and rows it returns null for are
                    // left out, so the list can be shorter than the table.
                    model = dal.DataRowToModel(dt.Rows[i]);
                    if (null != model)
                    {
                        list.Add(model);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList()
        {
            return GetList("");
        }

        /// <summary>
        /// 获取指定人某一类型的模版信息
        /// </summary>
        /// <param name="BadgeNumber"></param>
        /// <param name="BioType"></param>
        /// <returns></returns>
        public List<BioTemplate> GetBioTemplateList(string BadgeNumber, BioTemplateType BioType)
        {
            // The badge number is quoted, with each single quote doubled, and a null badge becomes
            // an empty string; for badge O'Hara and a BioType whose value is 2, the filter is "
            // BadgeNumber='O''Hara' and BioType=2".
            DataSet ds = GetList(string.Format(" BadgeNumber='{0}' and BioType={1}", (BadgeNumber ?? string.Empty).Replace("'", "''"), (int)BioType));
            List<BioTemplate> lst = DataTableToList(ds.Tables[0]);
            return lst;
        }

        /// <summary>
        /// 获取指定人的模版信息
        /// </summary>
        /// <param name="UserID"></param>
        /// <returns></returns>
        public List<BioTemplate> GetBioTemplateList(int UserID)
        {
            // Filters on the numeric user ID; for example, " UserID=7 " for 7.
            DataSet ds = GetList(string.Format(" UserID={0} ", UserID));
            List<BioTemplate> lst = DataTableToList(ds.Tables[0]);
            return lst;
        }

        /// <summary>
        /// 获取指定类型的模版信息（用于同步）
        /// </summary>
        /// <param name="BioType"></param>
        /// <returns></returns>
        public List<BioTemplate> GetBioTemplateList(BioTemplateType BioType)
        {
            // The enum is written into the filter as its integer value.
            DataSet ds = GetList(string.Format(" BioType={0}", (int)BioType));
            List<BioTemplate> lst = DataTableToList(ds.Tables[0]);
            return lst;
        }

        /// <summary>
        /// 获得数据条数
        /// </summary>
        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }

        /// <summary>
        /// 获取符合条件的行
        /// </summary>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields and strWhere go to the data layer as given, without the quote doubling used
            // in GetBioTemplateList.
            return dal.GetFields(Fields, strWhere);
        }

        /// <summary>
        /// 获取
        /// </summary>
        public DataTable GetFields(string SqlStatements)
        {
            return dal.GetFields(SqlStatements);
        }

        /// <summary>
        /// 获取行数
        /// </summary>
        /// <param name="BioType"></param>
        /// <param name="Version"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetUserId_BioTemplateCountDic(BioTemplateType BioType, string Version)
        {
            return dal.GetUserId_BioTemplateCountDic(BioType, Version);
        }

        /// <summary>
        /// 获取行数
        /// </summary>
        /// <param name="BioType"></param>
        /// <param name="Version"></param>
        /// <returns></returns>
        public Dictionary<string, int> GetUserPin_BioTemplateCountDic(BioTemplateType BioType, string Version)
        {
            return dal.GetUserPin_BioTemplateCountDic(BioType, Version);
        }

        /// <summary>
        /// 清空表，仅用于测试
        /// </summary>
        public void InitTable()
        {
            dal.InitTable();
        }
    }
}
