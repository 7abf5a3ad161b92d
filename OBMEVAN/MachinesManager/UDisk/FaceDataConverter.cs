/*
 * Converts face templates between three shapes: the database FaceTemp, the fixed-layout U-disk
 * FaceTemp struct, and the PullSDK ObjFaceTemp, whose template is Base64 text. Several templates
 * of one user can be merged into a single database record marked FaceId 50 by packing each struct
 * into a 2576-byte slot. DBFace2StdUFace and DBFace2PullFace check that mark and split such a
 * record back into separate templates through SplitDBFace2StdUFace. Each single-item overload
 * wraps its argument in a one-element list and calls the list overload. Numeric fields are
 * narrowed or widened by casts, so values must fit the struct's byte, ushort and uint fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBMEVAN.Data.Model.StdUDiskModel;

namespace OBMEVAN.MachinesManager.UDisk
{
    /// <summary>
    /// 人脸数据结构互相转换
    /// </summary>
    public class FaceDataConverter
    {
        /// <summary>
        /// 将一组Face数据合并为一个Face数据
        /// </summary>
        public static OBMEVAN.Data.Model.FaceTemp MergeDBFace(List<OBMEVAN.Data.Model.FaceTemp> lstFace)
        {
            if (null == lstFace || lstFace.Count <= 0)
            {
                return null;
            }

            // Each template goes at offset i * 2576, so 3 faces give a 7,728-byte buffer with
            // slots at 0, 2,576 and 5,152. The copy expects each serialized struct to be no larger
            // than one slot.
            int nFaceFullSize = 2576;

            byte[] arrFaceBytes;
            byte[] arrFaceTotal = new byte[lstFace.Count * nFaceFullSize];

            OBMEVAN.Data.Model.FaceTemp modelFace;

            for (int i = 0; i < lstFace.Count; i++)
            {
                modelFace = lstFace[i];

                // PIN takes UserId, not Pin, and each cast narrows the field to the struct's
                // width.
                arrFaceBytes = Utils.StructureHelper.Struct2Bytes(new OBMEVAN.Data.Model.StdUDiskModel.FaceTemp()
                {
                    ActiveTime = (uint)modelFace.ActiveTime,
                    Face = modelFace.Template,
                    FaceID = (byte)modelFace.FaceId,
                    PIN = (ushort)modelFace.UserId,
                    Reserve = (ushort)modelFace.Reserve,
                    Size = (ushort)modelFace.Size,
                    Valid = (byte)modelFace.Valid,
                    VfCount = (uint)modelFace.VFCOUNT
                });
                Array.Copy(arrFaceBytes, 0, arrFaceTotal, i * nFaceFullSize, arrFaceBytes.Length);
            }
            // FaceId 50 is the mark the DBFace2 converters test to split this record again. Size
            // is the whole buffer length, and the other fields come from the first face.
            return new OBMEVAN.Data.Model.FaceTemp()
            {
                Size = arrFaceTotal.Length,
                UserId = lstFace[0].UserId,
                Pin = lstFace[0].Pin,
                FaceId = 50,
                Valid = lstFace[0].Valid,
                Reserve = lstFace[0].Reserve,
                ActiveTime = lstFace[0].ActiveTime,
                VFCOUNT = lstFace[0].VFCOUNT,
                Template = arrFaceTotal
            };
        }

        /// <summary>
        /// 将一个Merged FaceTemp 拆分成多个标准的UDisk FaceTemp
        /// </summary>
        public static List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> SplitDBFace2StdUFace(OBMEVAN.Data.Model.FaceTemp MergedFace)
        {
            if (null == MergedFace || null == MergedFace.Template)
            {
                return null;
            }
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstUFace = new List<FaceTemp>();
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstFaceTmp;
            // The struct helper parses the packed buffer back into structs. A null or empty result
            // gives an empty list, while a null record or null Template gives null.
            lstFaceTmp = Utils.StructureHelper.Bytes2StructList<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>(MergedFace.Template);
            if (null != lstFaceTmp && lstFaceTmp.Count > 0)
            {
                OBMEVAN.Data.Model.StdUDiskModel.FaceTemp modelTmp;
                byte[] btFaceTmp;
                for (int i = 0; i < lstFaceTmp.Count; i++)
                {
                    modelTmp = lstFaceTmp[i];
                    // Every split template takes the merged record's UserId as its PIN.
                    modelTmp.PIN = (ushort)(MergedFace.UserId);
                    if (null != modelTmp.Face)
                    {
                        // Face is trimmed to Size bytes when Size is shorter than the array.
                        // Example: Size 1200 with a 2,048-byte Face keeps the first 1,200 bytes; a
                        // Size larger than the array keeps the whole array.
                        btFaceTmp = new byte[modelTmp.Size <= modelTmp.Face.Length ? modelTmp.Size : modelTmp.Face.Length];
                        Array.Copy(modelTmp.Face, btFaceTmp, btFaceTmp.Length);
                        modelTmp.Face = btFaceTmp;
                    }
                    lstUFace.Add(modelTmp);
                }
            }

            return lstUFace;
        }

        /// <summary>
        /// UDisk数据结构转换成数据库存储结构
        /// </summary>
        public static OBMEVAN.Data.Model.FaceTemp StdUFace2DBFace(OBMEVAN.Data.Model.StdUDiskModel.FaceTemp UFace)
        {
            List<OBMEVAN.Data.Model.FaceTemp> lstBiodata = StdUFace2DBFace(new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>() { UFace });
            if (null == lstBiodata || lstBiodata.Count <= 0)
            {
                return null;
            }
            return lstBiodata[0];
        }

        /// <summary>
        /// UDisk数据结构转换成数据库存储结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.FaceTemp> StdUFace2DBFace(List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstUFace)
        {
            if (null == lstUFace)
            {
                return null;
            }
            OBMEVAN.Data.Model.FaceTemp dbFaceTmp;
            List<OBMEVAN.Data.Model.FaceTemp> lstDBFace = new List<OBMEVAN.Data.Model.FaceTemp>();
            OBMEVAN.Data.Model.StdUDiskModel.FaceTemp UFaceTmp;
            for (int i = 0; i < lstUFace.Count; i++)
            {
                UFaceTmp = lstUFace[i];

                dbFaceTmp = new OBMEVAN.Data.Model.FaceTemp();
                // Pin is not set here, because the U-disk PIN goes into UserId. FaceType 1 marks
                // records from this path, against 0 from PullFace2DBFace.
                dbFaceTmp.ActiveTime = (int)UFaceTmp.ActiveTime;
                dbFaceTmp.FaceId = (int)UFaceTmp.FaceID;
                dbFaceTmp.Reserve = (int)UFaceTmp.Reserve;
                dbFaceTmp.Size = (int)UFaceTmp.Size;
                dbFaceTmp.Template = UFaceTmp.Face;
                dbFaceTmp.UserId = (int)UFaceTmp.PIN;
                dbFaceTmp.Valid = (int)UFaceTmp.Valid;
                dbFaceTmp.VFCOUNT = (int)UFaceTmp.VfCount;
                dbFaceTmp.Size = (int)UFaceTmp.Size;
                dbFaceTmp.FaceType = (byte)1;

                lstDBFace.Add(dbFaceTmp);
            }
            return lstDBFace;
        }

        /// <summary>
        /// 数据库存储结构转换成U盘存储结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> DBFace2StdUFace(OBMEVAN.Data.Model.FaceTemp dbFace)
        {
            if (null == dbFace)
            {
                return null;
            }

            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstUFace = DBFace2StdUFace(new List<OBMEVAN.Data.Model.FaceTemp>() { dbFace });
            return lstUFace;
        }

        /// <summary>
        /// 数据库存储结构转换成U盘存储结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> DBFace2StdUFace(List<OBMEVAN.Data.Model.FaceTemp> lstFace)
        {
            if (null == lstFace)
            {
                return null;
            }

            OBMEVAN.Data.Model.FaceTemp dbFaceTmp;
            OBMEVAN.Data.Model.StdUDiskModel.FaceTemp UFaceTmp;
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstUFace = new List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp>();
            for (int i = 0; i < lstFace.Count; i++)
            {
                dbFaceTmp = lstFace[i];
                // Merged records expand to one struct per packed template. Other records map field
                // by field, with Face referring to the same Template array rather than a copy.
                if (dbFaceTmp.FaceId == 50)
                {
                    lstUFace.AddRange(SplitDBFace2StdUFace(dbFaceTmp));
                }
                else
                {
                    UFaceTmp = new OBMEVAN.Data.Model.StdUDiskModel.FaceTemp();
                    UFaceTmp.ActiveTime = (uint)dbFaceTmp.ActiveTime;
                    UFaceTmp.FaceID = (byte)dbFaceTmp.FaceId;
                    UFaceTmp.PIN = (ushort)dbFaceTmp.UserId;
                    UFaceTmp.Reserve = (ushort)dbFaceTmp.Reserve;
                    UFaceTmp.Size = (ushort)dbFaceTmp.Size;
                    UFaceTmp.Valid = (byte)dbFaceTmp.Valid;
                    UFaceTmp.VfCount = (uint)dbFaceTmp.VFCOUNT;

                    UFaceTmp.Face = dbFaceTmp.Template;

                    lstUFace.Add(UFaceTmp);
                }
            }
            return lstUFace;
        }

        /// <summary>
        /// 数据库存储结构转换成POST结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> DBFace2PullFace(OBMEVAN.Data.Model.FaceTemp dbFace)
        {
            if (null == dbFace)
            {
                return null;
            }

            // A single record may still yield several ObjFaceTemp when it is a merged FaceId 50
            // record.
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace = DBFace2PullFace(new List<OBMEVAN.Data.Model.FaceTemp>() { dbFace });
            return lstPullFace;
        }

        /// <summary>
        /// 数据库存储结构转换成POST结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> DBFace2PullFace(List<OBMEVAN.Data.Model.FaceTemp> lstFace)
        {
            if (null == lstFace)
            {
                return null;
            }

            OBMEVAN.Data.Model.FaceTemp dbFaceTmp;
            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFaceTmp;
            List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace = new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>();
            List<OBMEVAN.Data.Model.StdUDiskModel.FaceTemp> lstUFace;
            OBMEVAN.Data.Model.StdUDiskModel.FaceTemp UFaceTmp;
            byte[] btFaceTmp;
            ushort nFaceSize;
            for (int i = 0; i < lstFace.Count; i++)
            {
                dbFaceTmp = lstFace[i];
                // Merged records are split first and each part is converted. The outer record
                // supplies Pin, since the parts only carry PIN.
                if (dbFaceTmp.FaceId == 50)
                {
                    lstUFace = SplitDBFace2StdUFace(dbFaceTmp);
                    if (null != lstUFace)
                    {
                        for (int j = 0; j < lstUFace.Count; j++)
                        {
                            UFaceTmp = lstUFace[j];
                            PullFaceTmp = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
                            PullFaceTmp.FaceID = UFaceTmp.FaceID;
                            PullFaceTmp.Valid = UFaceTmp.Valid;
                            PullFaceTmp.Size = UFaceTmp.Size;
                            PullFaceTmp.ActiveTime = (int)UFaceTmp.ActiveTime;
                            PullFaceTmp.Pin = dbFaceTmp.Pin;
                            PullFaceTmp.Reserved = (int)UFaceTmp.Reserve;
                            PullFaceTmp.VfCount = (int)UFaceTmp.VfCount;
                            // Face starts as the whole array in Base64. It is replaced below by a
                            // trimmed copy when the array is long enough.
                            PullFaceTmp.Face = Convert.ToBase64String(UFaceTmp.Face);

                            nFaceSize = UFaceTmp.Size;
                            // A size above 3000 is read with its two bytes swapped. Example:
                            // 0x6804 (26,628) becomes 0x0468 (1,128).
                            if (nFaceSize > 3000)
                            {
                                nFaceSize = (ushort)((nFaceSize >> 8) | (nFaceSize << 8));
                            }
                            // Face is cut to exactly nFaceSize and Size is updated only when the
                            // array holds at least that many bytes. Otherwise the untrimmed Base64
                            // and the original Size stay.
                            if (UFaceTmp.Face != null && UFaceTmp.Face.Length >= nFaceSize)
                            {
                                btFaceTmp = new byte[nFaceSize];
                                Array.Copy(UFaceTmp.Face, btFaceTmp, btFaceTmp.Length);
                                PullFaceTmp.Face = Convert.ToBase64String(btFaceTmp);
                                PullFaceTmp.Size = (int)nFaceSize;
                            }

                            lstPullFace.Add(PullFaceTmp);
                        }
                    }
                }
                else
                {
                    PullFaceTmp = new OBMEVAN.Data.Model.PullSDK.ObjFaceTemp();
                    PullFaceTmp.FaceID = dbFaceTmp.FaceId;
                    PullFaceTmp.Valid = dbFaceTmp.Valid;
                    PullFaceTmp.Size = dbFaceTmp.Size;
                    PullFaceTmp.ActiveTime = dbFaceTmp.ActiveTime;
                    PullFaceTmp.Pin = dbFaceTmp.Pin;
                    PullFaceTmp.Reserved = dbFaceTmp.Reserve;
                    PullFaceTmp.VfCount = dbFaceTmp.VFCOUNT;
                    // A null Template leaves Face null.
                    PullFaceTmp.Face = (null == dbFaceTmp.Template) ? null : Convert.ToBase64String(dbFaceTmp.Template);

                    // Applies the same swap and trim as for split templates, except that Size
                    // keeps the database value even when Face is trimmed.
                    nFaceSize = (ushort)dbFaceTmp.Size;
                    if (nFaceSize > 3000)
                    {
                        nFaceSize = (ushort)((nFaceSize >> 8) | (nFaceSize << 8));
                    }
                    if (dbFaceTmp.Template != null && dbFaceTmp.Template.Length >= nFaceSize)
                    {
                        btFaceTmp = new byte[nFaceSize];
                        Array.Copy(dbFaceTmp.Template, btFaceTmp, btFaceTmp.Length);
                        PullFaceTmp.Face = Convert.ToBase64String(btFaceTmp);
                    }
                    lstPullFace.Add(PullFaceTmp);
                }
            }
            return lstPullFace;
        }

        /// <summary>
        /// POST结构转换成数据库存储结构
        /// </summary>
        public static OBMEVAN.Data.Model.FaceTemp PullFace2DBFace(OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFace)
        {
            if (null == PullFace)
            {
                return null;
            }

            // Returns null when the list overload yields nothing.
            List<OBMEVAN.Data.Model.FaceTemp> lstFace = PullFace2DBFace(new List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp>() { PullFace });
            if (null != lstFace && lstFace.Count > 0)
            {
                return lstFace[0];
            }
            else
                return null;
        }

        /// <summary>
        /// POST结构转换成数据库存储结构
        /// </summary>
        public static List<OBMEVAN.Data.Model.FaceTemp> PullFace2DBFace(List<OBMEVAN.Data.Model.PullSDK.ObjFaceTemp> lstPullFace)
        {
            OBMEVAN.Data.Model.FaceTemp dbFaceTmp;
            OBMEVAN.Data.Model.PullSDK.ObjFaceTemp PullFaceTmp;
            List<OBMEVAN.Data.Model.FaceTemp> tmpList = new List<OBMEVAN.Data.Model.FaceTemp>();
            // Unlike the other list converters, null or empty input returns an empty list, not
            // null.
            if (null == lstPullFace || lstPullFace.Count <= 0)
            {
                return tmpList;
            }
            for (int i = 0; i < lstPullFace.Count; i++)
            {
                PullFaceTmp = lstPullFace[i];

                dbFaceTmp = new OBMEVAN.Data.Model.FaceTemp();
                dbFaceTmp.ActiveTime = PullFaceTmp.ActiveTime;
                dbFaceTmp.FaceId = PullFaceTmp.FaceID;
                // FaceType 0 marks templates that came in as PullSDK objects; UserId is left
                // unset.
                dbFaceTmp.FaceType = (byte)0;
                dbFaceTmp.Pin = PullFaceTmp.Pin;
                dbFaceTmp.Reserve = PullFaceTmp.Reserved;
                dbFaceTmp.Size = PullFaceTmp.Size;

                // Text that is not valid Base64 makes Convert.FromBase64String throw
                // FormatException, which is not caught here.
                dbFaceTmp.Template = (null == PullFaceTmp.Face) ? null : Convert.FromBase64String(PullFaceTmp.Face);
                dbFaceTmp.Valid = PullFaceTmp.Valid;
                dbFaceTmp.VFCOUNT = PullFaceTmp.VfCount;

                tmpList.Add(dbFaceTmp);
            }
            return tmpList;
        }
    }
}
