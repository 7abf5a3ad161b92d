/*
 * Declares moving data between the application and data files in a directory. InitializeFiles
 * creates or empties the files for a given Machines record. Each import returns an int and hands
 * its records out through an out list. Each export takes a record list, the target directory and
 * the machine, and returns an int.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBMEVAN.Data.Model;
using OBMEVAN.Data.Model.PullSDK;

namespace OBMEVAN.Data.IDAL.UDisk
{
	/// <summary>
	/// U盘数据导入导出
	/// </summary>
	public interface IUDataManager
	{
		/// <summary>
		/// 在目录中建立(清空)数据文件
		/// </summary>
		bool InitializeFiles(DirectoryInfo dir, Machines Machine);

		#region 导入
		/// <summary>
		/// PinWidth defaults to 9 and IsTFT to false when the caller omits them.
		/// </summary>
		int ImportUserInfo(out List<UserInfo> lstUserInfo, int PinWidth = 9, bool IsTFT = false);
		int ImportFingerPrint(int FpVersion, out List<Template> lstTemplate);
		int ImportFingerVein(out List<FingerVein> lstFingerVein);
		int ImportFaceTemplate(out List<FaceTemp> lstFaceTemp);
		/// <summary>
		/// Only this import takes a full file name and a Machines record; the other imports get
		/// neither in their arguments.
		/// </summary>
		int ImportTransaction(string FullFileName, out List<ObjTransAction> lstTransaction, Machines Machine);
		#endregion

		#region 导出
		int ExportUserInfo(List<UserInfo> lstUserInfo, DirectoryInfo dir, Machines Machine);
		int ExportFingerPrint(List<Template> lstFPTemplate, DirectoryInfo dir, Machines Machine);
		int ExportFingerVein(List<FingerVein> lstFVTemplate, DirectoryInfo dir, Machines Machine);
		int ExportFaceTemplate(List<FaceTemp> lstFaceTemplate, DirectoryInfo dir, Machines Machine);
		int ExportAuthorize(List<ObjUserAuthorize> lstUserAuthorize, DirectoryInfo dir, Machines Machine);
		int ExportTimeZone(List<AccTimeseg> lstTimeZone, DirectoryInfo dir, Machines Machine);
		int ExportHoliday(List<AccHolidays> lstHoliday, DirectoryInfo dir, Machines Machine);
		int ExportFirstCard(List<ObjFirstCard> lstFirstCard, DirectoryInfo dir, Machines Machine);
		int ExportMultiCard(List<ObjMultimCard> lstMultimCard, DirectoryInfo dir, Machines Machine);
		int ExportInOutFun(List<ObjInOutFun> lstInOutFun, DirectoryInfo dir, Machines Machine);
		#endregion
	}
}
