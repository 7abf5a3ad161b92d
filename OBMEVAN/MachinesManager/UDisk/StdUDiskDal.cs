/*
 * Converts users, fingerprint templates, face templates and attendance records between the
 * application's models and the files used on a USB disk. Import methods scan the root of every
 * removable drive that RemovableDiskDataManager reports and add up results across drives;
 * transaction import reads one text file at a path given by the caller. Export methods convert the
 * models into fixed-layout structures, turn them into bytes with StructureHelper, and overwrite a
 * file in the given directory through WriteData2File. Machine settings choose the format:
 * FpVersion 10 uses template.fp10.1, any other version uses template.dat, and the TFT flag picks
 * the User_TFT or UserBW record layout. The class keeps no state between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.Data;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;
using OBMEVAN.Data.Model.StdUDiskModel;
using OBMEVAN.Devices.zkemkeeper;
using OBMEVAN.Utils;
using FaceTemp = OBMEVAN.Data.Model.FaceTemp;
using StdUDiskModel = OBMEVAN.Data.Model.StdUDiskModel;

namespace OBMEVAN.MachinesManager.UDisk
{
    public class StdUDiskDal : OBMEVAN.Data.IDAL.UDisk.IUDataManager
    {
        public bool InitializeFiles(DirectoryInfo dir, Machines Machine)
        {
            // Candidate file names. The loop below filters them by fingerprint version before
            // creating each file.
            string[] filenamelist = new string[] { 
                "user.dat", "template.dat", "template.fp10", "template.fp10.1", "ssrface.dat" };

            string FullFileName = null;
            FileStream fs;
            for (int i = 0; i < filenamelist.Length; i++)
            {
                // A backslash is added only when the directory path does not already end with one.
                // The same joining rule appears throughout the class.
                FullFileName = dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + filenamelist[i];

                // FpVersion 10 creates user.dat, template.fp10, template.fp10.1 and ssrface.dat.
                // Any other version creates user.dat, template.dat and ssrface.dat.
                if (Machine.FpVersion == 10)
                {
                    if (filenamelist[i] == "template.dat") continue;
                }
                else
                {
                    if (filenamelist[i] ==  "template.fp10" || filenamelist[i] == "template.fp10.1") continue; 
                }

                // FileMode.Create empties a file that already exists, so existing data in these
                // files is lost. The result is true unless the FileStream constructor throws.
                fs = new FileStream(FullFileName, FileMode.Create, FileAccess.Write);
                fs.Close();
                fs = null;
            }
            return true;
        }
        #region   导入. 从UDisk 到软件系
        public int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth=9, bool IsTFT = false)
        {
            lstUserInfo = new List<UserInfo>();

            byte[] UserBuffers;
            string FullFileName;
            FileStream fs;

            DirectoryInfo rootdir;

            // Every removable drive is checked. Drives without user.dat at their root are skipped,
            // and users from all the drives are added to one list.
            List<DriveInfo> drvinfolist = RemovableDiskDataManager.GetRemovableDiskList();

            UserInfo tmpUserInfo;
            for (int i = 0; i < drvinfolist.Count; i++)
            {
                rootdir = drvinfolist[i].RootDirectory;
                FullFileName = rootdir.FullName + (rootdir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat";
                if (!File.Exists(FullFileName)) continue;

                fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                // Reads the whole file at once, so the buffer is as long as the file.
                UserBuffers = new byte[fs.Length];
                fs.Read(UserBuffers, 0, UserBuffers.Length);
                fs.Close();
                fs = null;

                if (IsTFT)
                {
                    //User_TFT
                    List<User_TFT> userlist = StructureHelper.Bytes2StructList<User_TFT>(UserBuffers);

                    for (int j = 0; j < userlist.Count; j++)
                    {
                        tmpUserInfo = new UserInfo();
                        tmpUserInfo.UserId = (int)userlist[j].PIN;
                        // A card number of 0 means no card and becomes an empty string.
                        tmpUserInfo.CardNo = userlist[j].CardNo == 0 ? "" : userlist[j].CardNo.ToString();
                        tmpUserInfo.MorecardGroupId = (int)userlist[j].Group;
                        tmpUserInfo.Name = userlist[j].Name;
                        tmpUserInfo.PassWord = userlist[j].Password;
                        // PIN2 is used as the badge number unless it is empty or "0", in which
                        // case the numeric PIN is used instead.
                        tmpUserInfo.BadgeNumber = (string.IsNullOrEmpty(userlist[j].PIN2) || userlist[j].PIN2 == "0") ? userlist[j].PIN.ToString() : userlist[j].PIN2;
                        // On TFT records the privilege byte is copied as is. This differs from the
                        // UserBW path below, which maps it.
                        tmpUserInfo.Privilege = userlist[j].Privilege;
                        // The time zone array is joined with commas. For example {1,0,0,1} becomes
                        // "1,0,0,1", and a null array becomes an empty string.
                        tmpUserInfo.TimeZones = userlist[j].TimeZones == null ? "" : string.Join(",", Array.ConvertAll(userlist[j].TimeZones, tzv => tzv.ToString()));
                        lstUserInfo.Add(tmpUserInfo);
                    }
                }
                else
                {
                    //UserBW
                    List<UserBW> userlist = StructureHelper.Bytes2StructList<UserBW>(UserBuffers);
                    for (int j = 0; j < userlist.Count; j++)
                    {
                        tmpUserInfo = new UserInfo();
                        tmpUserInfo.UserId = (int)userlist[j].PIN;
                        tmpUserInfo.CardNo = userlist[j].CardNo == 0 ? "" : userlist[j].CardNo.ToString();
                        tmpUserInfo.MorecardGroupId = (int)userlist[j].Group;
                        tmpUserInfo.Name = userlist[j].Name;
                        tmpUserInfo.PassWord = userlist[j].Password;
                        // A PIN2 of 0 falls back to PIN. For example PIN 12 with PIN2 0 gives
                        // badge "12".
                        tmpUserInfo.BadgeNumber = (userlist[j].PIN2 == 0 ? userlist[j].PIN : userlist[j].PIN2).ToString();


                        // Privilege 0 stays 0, and both 3 and 14 become 3. Any other value leaves
                        // Privilege unassigned on the new UserInfo.
                        switch (userlist[j].Privilege)
                        {
                            case 0:
                                tmpUserInfo.Privilege = 0;
                                break;
                            case 3:
                            case 14:
                                tmpUserInfo.Privilege = 3;
                                break;
                        }
                        tmpUserInfo.TimeZones = userlist[j].TimeZones.ToString();
                        lstUserInfo.Add(tmpUserInfo);
                    }
                }
            }
            return lstUserInfo.Count;
        }

        public int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate)
        {
            lstTemplate = new List<Template>();

            int i, size;
            string FullFileName;
            byte[] buffer, TemplateBytes, FPBytes;
            FileStream fs;

            Template10 fptemp10;
            Template tempFP;

            DirectoryInfo rootdir;

            List<DriveInfo> drvinfolist = RemovableDiskDataManager.GetRemovableDiskList();
            for (int ii = 0; ii < drvinfolist.Count; ii++)
            {
                rootdir = drvinfolist[ii].RootDirectory;
                // Version 10 reads template.fp10.1 and every other version reads template.dat,
                // matching the file each export branch writes.
                FullFileName = rootdir.FullName + (rootdir.FullName.EndsWith("\\") ? "" : "\\") + (FpVersion == 10 ? "template.fp10.1" : "template.dat");
                if (!File.Exists(FullFileName)) continue;

                fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                buffer = new byte[fs.Length];
                fs.Read(buffer, 0, buffer.Length);
                fs.Close();
                fs = null;

                if (FpVersion == 10)
                {
                    // template.fp10.1 holds variable-length records. Each record starts with a
                    // 16-bit length that counts the whole record, including those two length
                    // bytes.
                    for (i = 0; i + 2 <= buffer.Length; )
                    {
                        // For example, if a 40-byte buffer starts with length 24, bytes 0 to 23
                        // form the first record and the next length is read at offset 24.
                        size = BitConverter.ToUInt16(buffer, i);
                        // A length below 2 or longer than the bytes that remain ends parsing for
                        // this file. This stops an endless loop on a zero length and a copy past
                        // the end of the buffer.
                        if (size < 2 || size > buffer.Length - i) break;
                        TemplateBytes = new byte[size];
                        Array.Copy(buffer, i, TemplateBytes, 0, size);
                        fptemp10 = new Template10(TemplateBytes);
                        i += size;
                        tempFP = new Template();
                        // Keeps only the low four bits of the finger index. The 0x10 bit that
                        // export sets when Flag is 3 is removed here.
                        tempFP.FINGERID = fptemp10.FingerID & 0xf;
                        tempFP.USERID = (int)fptemp10.PIN;
                        tempFP.TEMPLATE4 = fptemp10.Template;
                        tempFP.Valid = (int)fptemp10.Valid;
                        // The same Valid byte goes into both Valid and Flag, which export later
                        // writes back as Valid.
                        tempFP.Flag = (short)fptemp10.Valid;

                        lstTemplate.Add(tempFP);
                    }
                }
                else
                {
                    List<Template9> fptemp9;
                    bool flag;

                    fptemp9 = StructureHelper.Bytes2StructList<Template9>(buffer);
                    for (int j = 0; j < fptemp9.Count; j++)
                    {
                        // Skips a record when its Template is null or its Size is larger than the
                        // template array, so the copy below cannot read past the end.
                        if (fptemp9[j].Template == null || fptemp9[j].Size > fptemp9[j].Template.Length) continue;
                        tempFP = new Template();
                        // The trim check applies only when Size is at least 6.
                        flag = fptemp9[j].Size >= 6;
                        // Checks the last six bytes of the declared size. For Size 100 it checks
                        // indices 99 down to 94, and any non-zero byte cancels the trim.
                        for (i = fptemp9[j].Size - 1; flag && i > fptemp9[j].Size - 7; i--)
                        {
                            if (fptemp9[j].Template[i] != 0)
                            {
                                flag = false;
                                break;
                            }
                        }

                        // When all six trailing bytes are zero, they are removed. Size 100 then
                        // gives a 94-byte FPBytes; otherwise all Size bytes are kept.
                        FPBytes = new byte[flag ? fptemp9[j].Size - 6 : fptemp9[j].Size];

                        Array.Copy(fptemp9[j].Template, FPBytes, FPBytes.Length);
                        tempFP.FINGERID = fptemp9[j].FingerID & 0xf;
                        tempFP.USERID = (int)fptemp9[j].PIN;
                        tempFP.TEMPLATE3 = FPBytes;
                        tempFP.Valid = (int)fptemp9[j].Valid;
                        tempFP.Flag = (short)fptemp9[j].Valid;
                        lstTemplate.Add(tempFP);
                    }
                }
            }
            return lstTemplate.Count;
        }

        public int ImportFingerVein(out List<FingerVein> lstFingerVein)
        {
            lstFingerVein = new List<FingerVein>();
            return lstFingerVein.Count;
        }

        public int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp)
        {
            lstFaceTemp = new List<FaceTemp>();
            byte[] FaceBuffer;
            string FullFileName;
            FileStream fs;

            DirectoryInfo rootdir;

            List<DriveInfo> drvinfolist = RemovableDiskDataManager.GetRemovableDiskList();
            FaceTemp tempFT;
            for (int i = 0; i < drvinfolist.Count; i++)
            {
                rootdir = drvinfolist[i].RootDirectory;
                // Face templates come only from ssrface.dat at each drive's root.
                FullFileName = rootdir.FullName + (rootdir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat";
                if (!File.Exists(FullFileName)) continue;

                fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
                FaceBuffer = new byte[fs.Length];
                fs.Read(FaceBuffer, 0, FaceBuffer.Length);
                fs.Close();
                fs = null;

                List<StdUDiskModel.FaceTemp> facetemplist = StructureHelper.Bytes2StructList<StdUDiskModel.FaceTemp>(FaceBuffer);
                for (int j = 0; j < facetemplist.Count; j++)
                {
                    tempFT = new FaceTemp();
                    tempFT.ActiveTime = (int)facetemplist[j].ActiveTime;
                    tempFT.FaceId = (int)facetemplist[j].FaceID;
                    tempFT.Reserve = (int)facetemplist[j].Reserve;
                    tempFT.Size = (int)facetemplist[j].Size;
                    tempFT.Template = facetemplist[j].Face;
                    tempFT.UserId = (int)facetemplist[j].PIN;
                    tempFT.Valid = (int)facetemplist[j].Valid;
                    tempFT.VFCOUNT = (int)facetemplist[j].VfCount;
                    // Every imported face is tagged with FaceType 1, whatever the file record
                    // holds.
                    tempFT.FaceType = (byte)1;
                    lstFaceTemp.Add(tempFT);
                }
            }
            return lstFaceTemp.Count;
        }

        public int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine)
        {
            lstTransaction = new List<ObjTransAction>();
            int nVerifyValue, state, t;

            FileStream fs = new FileStream(FullFileName, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            string strFileFullContent = sr.ReadToEnd();
            sr.Close();
            // Splitting on CR and LF separately and dropping empty entries handles CRLF and lone
            // LF line endings alike.
            string[] transactionArray = strFileFullContent.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            //<userid>\t<t>\t<status_code>\t<state>\t<verify>\t<rsvd>\r\n
            string[] tmpTransaction;
            ObjTransAction tmptransaction;
            for (int i = 0; i < transactionArray.Length; i++)
            {
                // Empty tab-separated fields are dropped, so an empty column shifts the later
                // fields left. Lines with fewer than six non-empty fields are skipped.
                tmpTransaction = transactionArray[i].Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (tmpTransaction.Length < 6) continue;

                tmptransaction = new ObjTransAction();
                tmptransaction.Pin = tmpTransaction[0].Trim();
                // Only the user, time, state and verify columns are read; the status code and the
                // reserved column are ignored.
                tmptransaction.Time_second = tmpTransaction[1].Trim();
                tmptransaction.InOutState = tmpTransaction[3].Trim();
                // Non-numeric verify text leaves nVerifyValue at 0, which counts as fingerprint in
                // the legacy mapping below.
                int.TryParse(tmpTransaction[4].Trim(), out nVerifyValue);

                if (Machine.UserExtFmt > 0)
                {
                    // With the extended user format, verify codes 0 to 20 are cast straight to
                    // VerifiedType, and anything outside that range becomes 0.
                    tmptransaction.Verified = (VerifiedType)((nVerifyValue >= 0 && nVerifyValue <= 20) ? nVerifyValue : 0);
                }
                else
                {
                    // Legacy format: only 0, 1 and 2 have a meaning here; all other codes map to
                    // UNKNOW.
                    switch (nVerifyValue)
                    {
                        case 0:
                            tmptransaction.Verified = VerifiedType.FP;
                            break;
                        case 1:
                            tmptransaction.Verified = VerifiedType.PW;
                            break;
                        case 2:
                            tmptransaction.Verified = VerifiedType.RF;
                            break;
                        default:
                            tmptransaction.Verified = VerifiedType.UNKNOW;
                            break;
                    }
                }

                tmptransaction.Cardno = "";
                tmptransaction.DoorID = "1";

                // Non-numeric state text parses as 0.
                int.TryParse(tmptransaction.InOutState, out state);

                // Only state 7 marks the event as unregistered.
                tmptransaction.EventType = state == 7 ? EventType.UNREGISTERED_TYPE : EventType.NORMAL_TYPE;

                // Collapses the raw state into the low field t: states 0, 3 and 4 give 0; states
                // 1, 2 and 5 give 1; all other states give 2.
                switch (state)
                {
                    case 0:
                    case 3:
                    case 4:
                        t = 0;
                        break;
                    case 1:
                    case 2:
                    case 5:
                        t = 1;
                        break;
                    default:
                        t = 2;
                        break;
                }
                // Stores the state in the upper bits and t in the low four bits. For example,
                // state 5 gives (5 << 4) | 1 = 81, and state 3 gives 48.
                tmptransaction.InOutState = ((state << 4) | t).ToString();

                lstTransaction.Add(tmptransaction);
            }

            return lstTransaction.Count;
        }
        #endregion


        #region   导出, 从软件数据库 到 Udisk
        public int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine)
        {
            UserInfo userInfo;
            byte[] data;
            int privilege;
            if (Machine.IsTFTMachine)
            {
                List<User_TFT> userlist = new List<User_TFT>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    userInfo = lstUserInfo[i];
                    User_TFT user_tft = new User_TFT();
                    if (!string.IsNullOrEmpty(userInfo.CardNo))
                    {
                        // uint.Parse throws on a card number that is not a non-negative integer
                        // within range, and this method does not catch that exception.
                        user_tft.CardNo = uint.Parse(userInfo.CardNo);
                    }

                    // Every exported user gets group 1, whatever group the application holds.
                    user_tft.Group = 1;
                    user_tft.Name = userInfo.Name;
                    user_tft.Password = userInfo.PassWord;

                    user_tft.PIN = (ushort)userInfo.UserId;
                    user_tft.PIN2 = userInfo.BadgeNumber;
                    // Every TFT user is exported with the fixed time zone values {1,0,0,1}.
                    ushort[] tz = new ushort[4] { 1, 0, 0, 1 };
                    user_tft.TimeZones = tz;
                    // Privileges 3 and 14 are written as 14, and every other value is written as
                    // 0. TFT import does not reverse this and keeps 14 as is.
                    switch (userInfo.Privilege)
                    {
                        case 0:
                            privilege = 0;
                            break;
                        case 3:
                        case 14:
                            privilege = 14;
                            break;
                        default:
                            privilege = 0;
                            break;
                    }
                    user_tft.Privilege = (byte)privilege;
                    userlist.Add(user_tft);
                }

                data = StructureHelper.Struct2Bytes<User_TFT>(userlist);
                WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "user.dat");
            }
            else
            {
                List<UserBW> userlist = new List<UserBW>();
                for (int i = 0; i < lstUserInfo.Count; i++)
                {
                    userInfo = lstUserInfo[i];
                    UserBW userBW = new UserBW();
                    if (!string.IsNullOrEmpty(userInfo.CardNo))
                    {
                        userBW.CardNo = uint.Parse(userInfo.CardNo);
                    }
                    userBW.Group = 1;
                    userBW.Name = userInfo.Name;
                    userBW.Password = userInfo.PassWord;
                    userBW.PIN = (ushort)userInfo.UserId;
                    // BadgeNumber must hold digits that fit in a uint. Otherwise uint.Parse throws
                    // and no file is written.
                    userBW.PIN2 = uint.Parse(userInfo.BadgeNumber);

                    // On the UserBW path the privilege value is copied through a byte cast without
                    // mapping; import maps 14 back to 3.
                    userBW.Privilege = (byte)userInfo.Privilege;
                    userBW.TimeZones = 1;

                    userlist.Add(userBW);
                }

                data = StructureHelper.Struct2Bytes<UserBW>(userlist);
                WriteData2File(data, dir.FullName + "\\user.dat");
            }
            return lstUserInfo.Count;
        }
        public int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] buffer;
            int dstIndex;
            int length = 0;
            int count = 0;

            Template tempFP;
            // Version 10 writes records that import parses from template.fp10.1 using their
            // leading length fields.
            if (Machine.FpVersion == 10)
            {
                List<byte[]> bytelist = new List<byte[]>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tempFP = lstFPTemplate[i];
                    // Templates without version 10 data are skipped and do not count toward the
                    // returned number.
                    if (tempFP.TEMPLATE4 == null) continue;
                    Template10 fptemp10;
                    fptemp10 = new Template10();
                    // Sets bit 0x10 on the finger index when Flag is 3. Import masks that bit off
                    // again with 0xf.
                    fptemp10.FingerID = (byte)(tempFP.FINGERID | (tempFP.Flag == 3 ? 0x10 : 0));
                    fptemp10.PIN = (ushort)tempFP.USERID;
                    fptemp10.Template = tempFP.TEMPLATE4;
                    fptemp10.Valid = (byte)tempFP.Flag;
                    // The output buffer is sized from the sum of each record's Size, so each
                    // ToByteArray result must be exactly Size bytes for the copies below to fit.
                    length += fptemp10.Size;

                    buffer = fptemp10.ToByteArray();
                    bytelist.Add(buffer);
                    count++;
                }

                buffer = new byte[length];

                // Copies the serialized records one after another in input order, with no padding
                // between them.
                dstIndex = 0;
                for (int i = 0; i < bytelist.Count; i++) 
                {
                    Array.Copy(bytelist[i], 0, buffer, dstIndex, bytelist[i].Length);
                    dstIndex += bytelist[i].Length;
                }

                WriteData2File(buffer, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.fp10.1");

                return count;
            }
            else
            {
                List<Template9> lstFPTemp9 = new List<Template9>();
                for (int i = 0; i < lstFPTemplate.Count; i++)
                {
                    tempFP = lstFPTemplate[i];
                    // Templates without version 9 data are skipped, so the result counts only the
                    // records that were written.
                    if (tempFP.TEMPLATE3 == null) continue;
                    Template9 fptemp9 = new Template9();
                    fptemp9.FingerID = (byte)(tempFP.FINGERID | (tempFP.Flag == 3 ? 0x10 : 0));
                    fptemp9.PIN = (ushort)tempFP.USERID;
                    fptemp9.Template = tempFP.TEMPLATE3;
                    fptemp9.Valid = (byte)tempFP.Flag;
                    lstFPTemp9.Add(fptemp9);
                }

                buffer = StructureHelper.Struct2Bytes<Template9>(lstFPTemp9);
                WriteData2File(buffer, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "template.dat");
                return lstFPTemp9.Count;
            }
        }
        public int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine)
        {
            return lstFVTemplate.Count;
        }
        public int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine)
        {
            byte[] data;
            List<StdUDiskModel.FaceTemp> lstTempFace = new List<StdUDiskModel.FaceTemp>();
            List<ushort> lstUserPin = new List<ushort>();

            ushort userPin;
            FaceTemp dbFaceTemp;
            for (int i = 0; i < lstFaceTemplate.Count; i++)
            {
                dbFaceTemp = lstFaceTemplate[i];
                // Users whose IDs do not fit the 16-bit PIN are skipped.
                if (dbFaceTemp.UserId > 65535) continue;
                userPin = (ushort)dbFaceTemp.UserId;
                //OBMEVAN 8.0 人脸模板， 转换为 StdFace 
                if (dbFaceTemp.FaceId == (int)FaceTemplateType.ZKFaceSDK)
                {
                    List<StdUDiskModel.FaceTemp> lstDBFace = FaceDataConverter.SplitDBFace2StdUFace(dbFaceTemp);
                    // A null result from the split is ignored, so that face adds nothing to the
                    // file, but its user is still counted below.
                    if (null != lstDBFace)
                    {
                        lstTempFace.AddRange(lstDBFace);
                    }
                }
                else
                {
                    lstTempFace.AddRange(FaceDataConverter.DBFace2StdUFace(dbFaceTemp));
                }
                if (!lstUserPin.Contains(userPin))
                {
                    lstUserPin.Add(userPin);
                }
            }
            data = StructureHelper.Struct2Bytes<StdUDiskModel.FaceTemp>(lstTempFace);
           
            WriteData2File(data, dir.FullName + (dir.FullName.EndsWith("\\") ? "" : "\\") + "ssrface.dat");
            
            // Returns the number of distinct users whose faces were exported, not the number of
            // face records written to ssrface.dat.
            return lstUserPin.Count;
        }
        public int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine)
        {
            // Access-control exports such as this one throw NotSupportedException for this disk
            // format.
            throw new NotSupportedException();
        }

        public int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        public int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        public int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        public int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }

        public int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine)
        {
            throw new NotSupportedException();
        }
        #endregion

        /// <summary>
        /// Creates the file or overwrites an existing one, and writes the whole array.
        /// </summary>
        void WriteData2File(byte[] data, string FullFileName)
        {
            FileStream fs = new FileStream(FullFileName, FileMode.Create, FileAccess.Write);
            fs.Write(data, 0, data.Length);
            fs.Close();
            fs = null;
        }
    }
}
