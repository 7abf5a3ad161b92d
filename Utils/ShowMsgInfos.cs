/*
 * Supplies user-facing message, caption and label text by key. The English defaults are built in
 * code, and overrides come from a language XML section named ShowMsgInfos, reached through
 * LanguageHelper. On first use, Load seeds m_dic from InitializeDic and replaces each default with
 * the section's value when one is present. When that section exists, Load also writes any default
 * the section lacks back into it. GetInfo calls Load on every request, so callers need no separate
 * initialisation step, and then answers from m_dic, the section, the caller's default or the key
 * itself. All state is static and shared by every caller in the process.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;

namespace Utils
{
    /// <summary>
    /// 信息提示本地化
    /// </summary>
    public class ShowMsgInfos
    {
        /// <summary>
        /// Key-to-text map shared by Load and GetInfo. Its Count doubles as the "already loaded"
        /// flag, because Load fills it only while it is empty. Entries that GetInfo adds for keys
        /// outside the built-in list also stay here for the rest of the process.
        /// </summary>
        static Dictionary<string, string> m_dic = new Dictionary<string, string>();
        /// <summary>
        /// Seeds m_dic with the built-in English text for every known key. It uses Add, so each key
        /// must appear only once and m_dic must be empty beforehand; a repeated key throws
        /// ArgumentException. Load calls it only when Count is zero, which keeps a second call from
        /// hitting that exception. Values holding {0}-style slots are templates: with the built-in
        /// text, String.Format(GetInfo("MaxInputN"), 20) gives "MaxiMum Characters 20".
        /// </summary>
        static void InitializeDic()
        {
            //一个单词
            m_dic.Add("ErrorCaption", "Error");
            // Together with ErrorCaption above, these are the caption texts. Like every value in
            // this method, they are only defaults, which Load replaces with any non-empty text
            // found in the ShowMsgInfos section.
            m_dic.Add("WarningCaption", "Warning");
            m_dic.Add("InfoCaption", "Info");
            m_dic.Add("QueseCaption", "Inquire");

            // Keys are exact, case-sensitive identifiers. GetInfo("UnknownError") matches, but
            // "unknownerror" misses. With no XML entry and no default, that miss comes back as the
            // key text itself.
            m_dic.Add("UnknownError", "Unknown Error");
            m_dic.Add("UnknownPermission", "Unknown Permission");
            m_dic.Add("BackupSuccess", "Backup Success");
            m_dic.Add("RestoreSuccess", "Restore Success");
            m_dic.Add("OperateSuccess", "Operate Success");
            m_dic.Add("OperateFailure", "Operation Failed");
            m_dic.Add("LogOnFailed", "LogOn Failed");

            m_dic.Add("ConfirmToRestoreDatabase", "Confirm To Restore Database?");
            m_dic.Add("ConfirmToExit", "Confirm To Exit?");
            m_dic.Add("ConfirmToDelete", "Confirm To Delete?");
            m_dic.Add("Continue", "Continue This Operation?");

            m_dic.Add("NameExist", "Name Exist,Please Input New Name.");
            m_dic.Add("UserNoExist", "User No. Exist,Please Input New No.");
            m_dic.Add("PleaseInputValidValue", "Please Input Valid Value.");
            m_dic.Add("PleaseInputUserNo", "Please Input User No.");
            m_dic.Add("PleaseInputUserPassword", "Please Input User Password");
            m_dic.Add("PleaseInputSearchCondition", "Please input relevant information for searching.");
            m_dic.Add("PleaseSelectAObject", "Please Select A Object.");
            m_dic.Add("PleaseSelectRooms", "Please Select A Room.");
            m_dic.Add("AllUserGroup", "All Group");
            m_dic.Add("AllUser", "All User");
            m_dic.Add("FileNotExist", "File is not exist.");
            m_dic.Add("WarnUserNoGroup", "Warn:User doesn't has permissions");

            m_dic.Add("OldPasswordWasWrong", "Old Password Was Wrong");
            m_dic.Add("P1_P2AreNotSame", "New Password 1 And Password 2 Are Not Same.");
            m_dic.Add("UserLostApplicationRestart", "User Lost,Operate Failure.");

            // For OK the key and the text are identical, so a failed lookup that falls back to the
            // key looks the same as a hit. The same holds for Cancel, Skip, Delete, Clear, Break
            // and Connect.
            m_dic.Add("OK", "OK");
            m_dic.Add("Cancel", "Cancel");
            m_dic.Add("Skip", "Skip");
            m_dic.Add("Delete", "Delete");
            m_dic.Add("Clear", "Clear");
            m_dic.Add("Break", "Break");
            m_dic.Add("Connect", "Connect");

            // This is the first template in the list; it takes one argument in slot {0}. Each
            // template here needs at least as many arguments as its highest slot number plus one,
            // or String.Format throws FormatException.
            m_dic.Add("MaxInputN", "MaxiMum Characters {0}");

            #region 01
            // The region markers only group entries for reading. They have no effect on lookup,
            // which goes by key alone.
            m_dic.Add("UpdateDatabaseFailed", "Update Database Failed.");
            #endregion
            #region 02
            m_dic.Add("devCardRdRet", "The return data includes error.");
            m_dic.Add("devCardRdRetData", "The return card's data is null.");
            // A value ending in a colon, like this one, reads as a label. The text is complete
            // only when something is shown after it.
            m_dic.Add("devctData", "Card Data:");
            m_dic.Add("devct00d0", "Unlock No Warning");
            m_dic.Add("devct00d1", "Unlock Warning");
            m_dic.Add("devct00d2", "Keep Warning");
            m_dic.Add("devct00d3", "Frequency:");
            #endregion
            #region 04
            m_dic.Add("cardinfoDNull", "The system can't find any infomation about this card.");
            m_dic.Add("cardinfo0400", "Lost current number.");
            m_dic.Add("cardinfo0401", "Lost all smaller than current number.");
            m_dic.Add("cardinfo04c", "Lost Card Number:");
            m_dic.Add("cardinfo05", "Operation:");
            m_dic.Add("cardinfo050", "Current Group");
            m_dic.Add("cardinfo051", "All Groups");
            m_dic.Add("cardinfo0500", "Delete");
            m_dic.Add("cardinfo0501", "Setting");
            #endregion
            #region 08
            // These keys begin with a capital C while the neighbouring block uses lower case.
            // Lookups are case-sensitive, so Cardinfo02b and a lower-case spelling would be
            // different keys.
            m_dic.Add("Cardinfo02b", "Building:");
            m_dic.Add("Cardinfo02f", "Floor:");
            m_dic.Add("Cardinfo02r", "Room:");
            m_dic.Add("Cardinfo0Ast", "Start Time:");
            m_dic.Add("Cardinfo0Aet", "End Time:");
            m_dic.Add("Cardinfo0Atp", "Open Lock Mode:");
            m_dic.Add("Cardinfo0Atp0", "Normal");
            m_dic.Add("Cardinfo0Atp1", "Open Inside Lock");
            m_dic.Add("Cardinfo0Atp2", "Keep Open");
            m_dic.Add("Cardinfo0Atp3", "Open Inside Lock & Keep Open");
            #endregion
            #region 09
            m_dic.Add("CardinfoTT", "Card Infomation");
            m_dic.Add("CardinfoTp", "Card Type:");
            m_dic.Add("CardinfoCn", "Card Number:");
            m_dic.Add("CardinfoVd", "Valid Time:");
            m_dic.Add("Cardinfo03t", "Setting time:");
            m_dic.Add("cardinfoUser", "Card User:");
            m_dic.Add("cardinfoCd", "Card Setting Time:");
            m_dic.Add("cardinfoLogout", "This card has been cleared.");
            m_dic.Add("cardinfoLogoutD", "Clear Date:");
            m_dic.Add("cardinfoLost", "This card number has been lost.");
            #endregion
            #region 03 
            m_dic.Add("InfoGCN", "It isn't guest card.");
            m_dic.Add("InfoCCL_EM", "No need to clear.");
            m_dic.Add("InfoCCL", "Logout this card, are you sure?");

            // This text ends with "Error Code:" and has no slot. Any code shown with it has to be
            // appended to it rather than formatted into it.
            m_dic.Add("InfoDevConn", "Failed to connect the card  reader, please check your device. Error Code:");
            // Needs three format arguments. Slots {1} and {2} sit between sentences, so whatever
            // the caller passes there decides how the message breaks up.
            m_dic.Add("WriteRoomCardContinue", "Room No.:{0}{1}Please make sure there is a new card on your reader.{2}Make a room card, are you sure?");

            // Like InfoDevConn, this has no slot and ends on the words "Error Code", so the code
            // itself has to be joined on after it.
            m_dic.Add("FailedToGetDataFromCard", "Failed To Get Data From Card. Error Code ");
            m_dic.Add("NullDataReceived", "Null data were received, please try again.");

            #endregion
            #region 05
            m_dic.Add("RoomNotExist", "Room Not Exist.");
            m_dic.Add("NormalKey", "Card Open");
            m_dic.Add("MachKey", "Machinery - Key");
            m_dic.Add("TotalRecords", "Total Records {0}");
            m_dic.Add("PleaseSelectItem", "Please Select an Item.");
            m_dic.Add("PleaseSelectATravelAgency", "Please Select A Travel Agency.");
            m_dic.Add("CheckInSuccessButMakeCardFailed", "Check In Success But Make Card Failed.");
            m_dic.Add("AddPersonFailed", "Add Person Failed,Please Operate Again.");
            m_dic.Add("RoomCanNotCheckIn", "This Room Can Not Check In,Please Change New One");
            m_dic.Add("TypeDay0", "Day");
            m_dic.Add("TypeHour1", "Hour");
            // Unlike the slot-based templates, this value contains literal CR-LF pairs, so it
            // spans several lines without any formatting call. The text in brackets names the Yes,
            // No and Cancel choices.
            m_dic.Add("ChangeNewCard", "Please put a new card on the reader.\r\n [Yes] to write card.\r\n [No] Skip to next one\r\n [Cancel] Cancel all ");
            m_dic.Add("AddTeamFailed", "Add Team Failed.");
            m_dic.Add("ExportFailedCanNotSendEmail", "Export PDF Failed Can Not Send Email.");
            m_dic.Add("SendEmailFailed", "Send Email Failed");
            m_dic.Add("PlacePermissionOf", "Place Permission of ");
            m_dic.Add("PleaseInputUserObject", "Please Input User Object.");
            m_dic.Add("TeamMemberContinueToCheckOut", "This is a team member ,Continue to check out this room?");
            m_dic.Add("CanNotCheckOutHere", "This team has only one room,can not check out in this way.");
            m_dic.Add("DataError", "Data Error");
            m_dic.Add("ContinueToAddMorePerson", "Continue To Add More Person?");
            m_dic.Add("PleaseSelectCorrectRecord", "Please Select Correct Record");
            // The value starts with a space, so it reads correctly only when placed directly after
            // other text.
            m_dic.Add("Free", " - (Free)");
            #endregion
            #region 07 C卡
            m_dic.Add("CT_000", "User can select the unlock warning.");
            m_dic.Add("CT_003", "User must select or input the new time.");
            m_dic.Add("CT_004", "Please select the lost card type and input the card No..");
            m_dic.Add("CT_00401", "User can get the lost card No. from the Database.");
            m_dic.Add("CT_00402", "Press the button [Max Number]to get the max number.");
            m_dic.Add("CT_001", "Write card without any information.");
            // CT_001, CT_1000 and CT_007 hold the same default text but are independent keys. An
            // override in the XML for one of them leaves the others unchanged.
            m_dic.Add("CT_1000", "Write card without any information.");
            m_dic.Add("CT_007", "Write card without any information.");
            m_dic.Add("CT_005", "Double click the Group Name List to get the group.");
            m_dic.Add("CT_00501", "Six Groups can be set on one card.");
            m_dic.Add("CT_00502", "User can use special option for setting.");
            #endregion
            #region 06
            m_dic.Add("InfoSelectHotel", "Please select hotel from left list.");
            m_dic.Add("ReachedMax255", "Reached the max value(255)");
            #endregion
            #region 10
            m_dic.Add("RepeatedNameOrCode", "The name or the code has been used, please input another.");      
            m_dic.Add("SaveDataError", "Error, please try it again.");
            m_dic.Add("NameEmpty", "Name can not set empty.");
            m_dic.Add("SelectBuilding", "Name can not set empty.");
            m_dic.Add("grpBuild", "Building Setting");
            // Four slots: {0} and {2} take the old and new values, while {1} and {3} take whatever
            // goes between each value and the following text.
            m_dic.Add("ModifyBuilding", "Old Value : {0}{1}New Value : {2}{3}Only the name and memo will be modified, are you sure?");
            // Two slots: {0} for the name and {1} for the place where it is already used.
            m_dic.Add("RepeatBuildingName", "The name {0} has been used in this {1},pls use another one.");
            m_dic.Add("InfoSelectBuilding", "Please select the building from left list");
            #endregion
            #region 11
            m_dic.Add("InfoSelectFloor", "Please select the floor from left list");
            m_dic.Add("grpFloor", "Floor Setting");
            m_dic.Add("GetInfoError", "Get info error.");
            // Three slots. {0} and {1} both name the item, and {2} is appended at the very end of
            // the text.
            m_dic.Add("DisabledBuildingOrFloor", "{0} will be disabled. The system will delete {1} automatically if it has never been used.{2}");
            m_dic.Add("DisabledFailed", "Failed to disable, {0} is being used.");
            m_dic.Add("RestoreBuildingOrFloor", "{0} will be restored, are you sure?");
            #endregion
            #region 12
            m_dic.Add("RoomTypeFieldEmpty", "Please input the type,bed Qty and prices.");
            m_dic.Add("DepositMustMoreThanPrice", "Deposit must be more than or equal to unit price.");
            m_dic.Add("ExistedType", "This type has already existed, please input a new name.");
            m_dic.Add("SaveText", "Save");
            // CancelText and Cancel hold the same default but are separate entries. A translation
            // set in the XML for one does not change the other.
            m_dic.Add("CancelText", "Cancel");
            m_dic.Add("btnNew", "New Type");
            m_dic.Add("btnClose", "Close");
            m_dic.Add("RestoreTypes", "Restore the selected types,are you sure?");
            m_dic.Add("DisableTypes", "The selected types will be disabled,the system will delete the types which have never been used, are you sure?");
            #endregion
            #region 13
            // RoomStatus001 to RoomStatus011 use zero-padded three-digit suffixes. A key built
            // from a number must be padded the same way; for example, 5 becomes "RoomStatus005".
            m_dic.Add("RoomStatus001", "Vacant Room");
            m_dic.Add("RoomStatus002", "Unclean");
            m_dic.Add("RoomStatus003", "Room Reservation");
            m_dic.Add("RoomStatus004", "General Guest");
            m_dic.Add("RoomStatus005", "VIP Guest");
            m_dic.Add("RoomStatus006", "Group Guests");
            m_dic.Add("RoomStatus007", "Cleaning");
            m_dic.Add("RoomStatus008", "Repairing");
            m_dic.Add("RoomStatus009", "Stop Used");
            m_dic.Add("RoomStatus010", "Available Reserved Room");
            m_dic.Add("RoomStatus011", "Expired Reservation");

            m_dic.Add("IDNamenotnull", "Please select floor from left");
            m_dic.Add("Typenotnull", "Type should not be null!");
            m_dic.Add("StatusnotNull", "Status should not be null!");
            m_dic.Add("inputnamecode", "Please input name and code!");

            // Two slots, for example String.Format(text, "Start", "End") gives "Start must be less
            // than End.".
            m_dic.Add("lessthan", "{0} must be less than {1}.");
            m_dic.Add("RoomCodeMustLongerThanFloor", "The Room No.code digit must be longer than floor code's digit.");
            m_dic.Add("QuantityLessThan", "The room quantity + code must be less than 257.");
            m_dic.Add("RepeatRoomNameOrCode", "The room No. or code has been exited, please input a new value."); 
            m_dic.Add("RoomCodeLengthLess", "Room No. code digit length must be bigger than or equal to 3 when Room No. exceeds 99.");
            // Eight slots, {0} to {7}. The even slots take the values and the odd ones take what
            // follows each value.
            m_dic.Add("NewRoomInfo1", "Floor No.:{0}{1}Start Room:{2}{3}Start Code:{4}{5}Create Qty.:{6}{7}");
            // Six slots, {0} to {5}. {0} takes what follows the first sentence, and {1} to {5}
            // take what follows each label in turn.
            m_dic.Add("AutoCreateRoom", "Auto create finished.{0}to be created:{1}Succeed:{2}Existed Room No.:{3}Skipped:{4}Error:{5}");
            // Thirteen slots, {0} to {12}, so the format call needs at least thirteen arguments.
            // Passing twelve throws FormatException.
            m_dic.Add("NewRoomInfo2", "{0}Sub Code:{1}{2}Room Type:{3}{4}Room Status:{5}{6} - Unit price for extra bed:{7}{8}Room Size:{9}{10}Memo:{11}{12}Are you sure?");
            m_dic.Add("CreateRoomError", "Room No.:{0}{1}Create Error.");
            m_dic.Add("BatchCreateRoomError", "Batch create error.{0}Error information:");
            #endregion
            #region 14
            m_dic.Add("SelectRoom", "Double click the Room No. from the list.");
            m_dic.Add("ModifyRoom", "All data other than room name and code will be modified. Are you sure?");
            m_dic.Add("DisabledRoom", "Disable selected rooms, are you sure?");
            m_dic.Add("RoomIsUsed", "Room is used.");
            m_dic.Add("ErrDBOper", "Error, please try it again.");
            // Two slots: {0} comes right after "Succeed." and {1} is the number shown before
            // "rooms".
            m_dic.Add("DisabledRoomSucceed", "Succeed.{0}{1} rooms have been disabled.");
            m_dic.Add("ErrOperWithMess", "Error, please try again. Error information:");
            m_dic.Add("RestoreRooms", "Make sure to restore the selected rooms?");
            #endregion
            #region 20
            m_dic.Add("lb_delete", "Delete");
            m_dic.Add("lb_Clear", "Clear");
            m_dic.Add("dgvcolRGT_Name", "Group Name");
            m_dic.Add("dgvcolCreateTime", "Create Time");
            #endregion

            //21
            m_dic.Add("BuildName", "Build Name");
            m_dic.Add("FloorName", "Floor Name");
            m_dic.Add("DeadlineTime", "Deadline Time:");
            m_dic.Add("InputPositiveInteger", "Please enter a positive integer");
            m_dic.Add("NotSetConsumptionPlace", "Not set up consumer sites can not write gift cards");
            m_dic.Add("Writecardsuccessfully", "Write card successfully");
            m_dic.Add("GiftCard", "Gift Card");
            m_dic.Add("cardApplyPlace", "Applications Place:");
            m_dic.Add("GiftCardType", "Gift Card Type:");
            m_dic.Add("DiscountCard", "Discount Card:");
            m_dic.Add("CashCard", "Cash Card:");
            m_dic.Add("DiscountRate", "Discount Rate:");
            m_dic.Add("CashNumber", "Cash Number:");
            
            #region 22
            m_dic.Add("AllTypes", "All Types");
            m_dic.Add("AllBuilding", "All Buildings");
            m_dic.Add("AllFloor", "All Floors");

            m_dic.Add("FailedToInitIdentification", "Failed to init identification Type. Error Message:");
            m_dic.Add("ErrInitOper", "Failed to initializtion operator. Error Message:");
            m_dic.Add("ErrInitCardType", "Failed to init Card Type. Error Message:");
            m_dic.Add("ErrInitBuilding", "Failed to init Building. Error Message:");
            m_dic.Add("ErrInitFloor", "Failed to init Floor. Error Message:");
            m_dic.Add("ErrGetParam", "Failed to get parameter error. Error Message:");
            // One slot, for example String.Format(text, "card") gives "Please get the card list at
            // first.".
            m_dic.Add("NoCardRecords", "Please get the {0} list at first.");
            // This ends with "Error Message:" and has no slot, so the message text has to be
            // appended to it.
            m_dic.Add("ErrExportCardRecordsToExcel", "Failed to export. Please make sure your system has installed Microsoft Office Excel. Error Message:");
            
            #region 表头文字
            // These short keys, such as R_Name and CT_Name, must be used with their exact
            // spelling, underscores and case. A key that differs in any character misses and falls
            // through to the XML or the fallback.
            m_dic.Add("Build_Name", "Building");
            m_dic.Add("Floor_Name", "Floor");
            m_dic.Add("R_Name", "Room");
            m_dic.Add("CardNum", "Card Number");
            m_dic.Add("CM_User", "User");
            m_dic.Add("CerNum", "Certificate Number");
            m_dic.Add("CM_CardDate", "Card Invalid Date");
            m_dic.Add("CM_ReportLoss", "Report Loss");
            m_dic.Add("CM_CardDateST", "Start Date");
            m_dic.Add("CM_CardDateET", "End Date");
            m_dic.Add("CM_LogOut", "Log Out");
            m_dic.Add("LogOutDate", "Log Out Date");
            m_dic.Add("R_OpLock", "Open Inside Lock");
            m_dic.Add("R_OpKeep", "Open Keep");
            m_dic.Add("CT_Name", "Card Type");
            m_dic.Add("CerName", "Certificate Type");
            m_dic.Add("User_Name", "Operator");
            m_dic.Add("CreateTime", "Create Time");

            m_dic.Add("GuestName", "Guest Name");
            m_dic.Add("ExpiredTime", "Expired Time");
            m_dic.Add("Lost", "Lost");
            m_dic.Add("LossData", "Lost Date");
            m_dic.Add("TP_Name", "Room Type");
            m_dic.Add("TP_BedCount", "Bed Count");
            m_dic.Add("TP_Price", "Day Price");
            m_dic.Add("TP_deposit", "Deposit");
            m_dic.Add("R_CurGuestCount", "Guest Count");

            #endregion

            #endregion
            #region 41
            m_dic.Add("ValidNumber", "Please enter a valid number");
            m_dic.Add("ValidEmail", "Please enter a valid email address");
            m_dic.Add("SelectRoomCenter", "Please select a room");
            m_dic.Add("SaveSuccess", "Customers to stay successful");
            m_dic.Add("Roomcannotuse", "Room can not use");
            m_dic.Add("UnValiableRoomNomuber", "Unvaliable room number");
            m_dic.Add("FailSaveCheckIn", "The customer fails to check in");
            m_dic.Add("GuestName01", "Guest Name");
            m_dic.Add("RoomName", "Room Name");
            #endregion
            #region 42
            m_dic.Add("CurrencyCode", "Sign");
            m_dic.Add("CurrencyName", "Name");
            m_dic.Add("CurrencyExRate", "Ex-Rate");
            m_dic.Add("CurrencyBasic", "Basic Currency");
            m_dic.Add("NotLetNullInput", "Please enter data");
            m_dic.Add("FloatNumberShuldInput", "Please enter a valid number");
            
            m_dic.Add("NotLetSameCurrency", "The same currency already exists");

            m_dic.Add("AddExSetingSuccess", "New exchange rate success");   
            m_dic.Add("AddExSetingFailure", "Failed to add exchange rate");
            // A plain value with no slots, returned exactly as stored unless the section supplies
            // different text for DefaultCurrencyCode.
            m_dic.Add("DefaultCurrencyCode", "$");
            m_dic.Add("DefaultCurrencyName", "Dollars");
            m_dic.Add("Updatefailed", "Update failed");
            m_dic.Add("KeepOneRequired", "Keep at least one currency setting");
            m_dic.Add("NotDeleteBasicCurrency", "The base currency can not be deleted");
            m_dic.Add("DeleteSuccess", "successfully deleted");
            m_dic.Add("DeleteFailure", "failed to delete");
            #endregion
            #region 45
            m_dic.Add("RechargeRoomName", "Room Name");
            m_dic.Add("RechargeCDR_Paid", "Paid Amount");
            m_dic.Add("RechargePaid_Curr_Code", "Currency Sign");
            m_dic.Add("RechargeCreateTime", "Create Time");
            m_dic.Add("RechargeSuccess", "Recharge success");
            m_dic.Add("RechargeFaliure", "Recharge failed");
            #endregion
            #region 50
            m_dic.Add("SelectReservedRooms", "Please select the room which will be reserved.");
            m_dic.Add("Error_time", "Date earlier then present date,please select the date.");
            m_dic.Add("Error_LeaveTime", "Check date need earlier then the leave date.");
            m_dic.Add("DataEmpty", "can not set empty.");
            m_dic.Add("ReserveFailed", "Failed to reserve, please try it again.");
            m_dic.Add("ReserveSucceed", "Succeed to reserve.");
            m_dic.Add("ReserveValue", "Reservation...");
            m_dic.Add("ReserveTip", "Input the Contact Person,Contact Mobile to search.");
            
            m_dic.Add("CRR_CheckInBefore", "Check In Date");
            m_dic.Add("CRR_BookDays", "Book Days");
            m_dic.Add("CRR_Name", "Contact");
            m_dic.Add("CRR_Email", "Email");
            m_dic.Add("CRR_Mobile", "Mobile");
            m_dic.Add("CRR_Tel", "Tel");
            m_dic.Add("DisableReservation", "These reservation will be disabled, are you sure?");
            #endregion
            #region 23
            // The limit appears only in the text. Nothing in this class checks any count against
            // it.
            m_dic.Add("NotMoreThan255", "Consumer sites can not exceed 255.");
            m_dic.Add("SuccessfullyAdded", "Add consumer occasions successful");
            m_dic.Add("FailureAdded", "Add consumer occasions failure");
            m_dic.Add("UpdateConsumptionPlaceSuccess", "update completed");
            m_dic.Add("UpdateConsumptionPlaceFailure", "Update failed");
            m_dic.Add("PlaceCode", "Place Code");
            m_dic.Add("PlaceName", "Place Name");
            m_dic.Add("PlaceMemo", "Place Memo");
            #endregion
            #region 49
            m_dic.Add("MsgInvalidEmail", "Invalid Email");
            m_dic.Add("MsgShouldNumeric", "Must consist of digits only");
            m_dic.Add("SmtpTestingSuccess", "Connect to the email server successfully");
            #endregion
            #region 47
            m_dic.Add("InfoHour", "Hours");
            m_dic.Add("InfoDay", "Day(s)");
            m_dic.Add("CheckInTime", "Check In Time");
            m_dic.Add("CheckOutTime", "Check Out Time");
            m_dic.Add("StayedDays", "Stayed Days");
            m_dic.Add("TotalPayment", "Total Payment:");
            m_dic.Add("Paid", "Paid");
            m_dic.Add("GroupName", "Group Name:");
            m_dic.Add("GuideName", "Guide Name:");
            m_dic.Add("Phone", "Phone:");
            m_dic.Add("RoomNo", "Room No.:");
            m_dic.Add("Information", "Information");
            m_dic.Add("CheckGuestDetail", "Click to check guest's details.");
            #endregion
            #region 24
            m_dic.Add("OT_Name", "Type Name");
            m_dic.Add("Place_Name", "Consumption Occassion");
            m_dic.Add("AddconsumptionTypesuccess", "Add product type successfully");
            m_dic.Add("AddconsumptionTypeFailure", "Add product type failure");
            m_dic.Add("TypeofProduct", "Type of product");
            m_dic.Add("UpdateconsumptionTypesuccess", "Update consumption type success");
            m_dic.Add("UpdateconsumptionTypeFailure", "Update consumption type failure");
            m_dic.Add("DeleteconsumptionTypesuccess", "Delete consumption type success");
            m_dic.Add("DeleteconsumptionTypeFailure", "Commodity type are using does not allow to delete");
            #endregion
            #region 25
            m_dic.Add("OTH_Name", "Item Name");
            m_dic.Add("OTH_Amount", "Item Amount");
            m_dic.Add("OTH_Unit", "Item Unit");
            m_dic.Add("OTH_Price", "Item Price");
            m_dic.Add("OTH_Flag", "Disabled");
            m_dic.Add("AddconsumptionItemsuccess", "Add product item successfully");
            m_dic.Add("AddconsumptionItemFailure", "Add product item failure");
            m_dic.Add("UpdateconsumptionItemsuccess", "Update consumption item success");
            m_dic.Add("UpdateconsumptionItemFailure", "Update consumption item failure");
            m_dic.Add("DeleteconsumptionItemsuccess", "Delete consumption item success");
            m_dic.Add("DeleteconsumptionItemFailure", "Delete consumption item failure");
            m_dic.Add("DoubleClickToDelete", "Double-click on the goods list to select items to delete");
            m_dic.Add("OldTypeName", "Old Type Name:");
            m_dic.Add("NewTypeName", "New Type Name:");
            m_dic.Add("TheItemIsInUse", "The Item Is In Use");
            #endregion
            #region 48
            // TeamGuest, IDType and IDNumber take one slot each, for example
            // String.Format(GetInfo("TeamGuest"), 2) gives "Guest Name 2:" with the built-in text.
            m_dic.Add("TeamGuest", "Guest Name {0}:");
            m_dic.Add("IDType", "ID Type {0}:");
            m_dic.Add("IDNumber", "ID Number {0}:");
            m_dic.Add("MakeCard", "Make Card");
            m_dic.Add("PaymentFailure", "Payment Failure.");
            m_dic.Add("NotGuestCard", "It isn't guest card.");

            m_dic.Add("CantFindCheckInInfo", "Can Not Find Any Check-In Infomation.");
            m_dic.Add("CantFindTeamCheckInInfo", "Can Not Find Any Check-In Infomation About Team.");
            
            // The value contains a non-ASCII check mark. Load handles it like any other character
            // when it copies the default into the section.
            m_dic.Add("MakeSureRightID", "Please click [√] to make sure ID is right.");
            m_dic.Add("PleaseInputRightID", "Please Input Right ID.");
            #endregion
            #region 26
            m_dic.Add("CommodityType", "Item Type...");
            m_dic.Add("CommodityNumber", "Item Code...");
            m_dic.Add("CommodityName", "Item Name...");
            m_dic.Add("ConsumptionPlace", "Consumption Place...");
            #endregion
            #region 27
            m_dic.Add("ConsumptionRoomName", "Room Name");
            m_dic.Add("ConsumptionGuestName", "Guest Name");
            m_dic.Add("ConsumptionIDType", "ID Type");
            m_dic.Add("ConsumptionIDNumber", "ID No.");
            m_dic.Add("ConsumptionCheckInTime", "Check In Time");
            m_dic.Add("ConsumptionCheckOutTime", "Check Out Time");
            m_dic.Add("ConsumptionPaidAmount", "Paid Amount");
            m_dic.Add("ConsumptionCurrency", "Currency");
            // This key contains a hyphen. Load also uses each key as the entry name when it
            // searches the section and when it adds a missing entry, so the hyphen appears there
            // too.
            m_dic.Add("ConsumptionEx-chargeRate", "Ex-charge Rate");
            m_dic.Add("Consumptionshoppingcart", "Shopping Cart");
            m_dic.Add("ConsumptionGuestInfo", "Guest Info");
            m_dic.Add("ConsumptionItemName", "Item Name");
            m_dic.Add("ConsumptionItemUnit", "Item Unit");
            m_dic.Add("ConsumptionItemPrice", "Item Price");
            m_dic.Add("ConsumptionItemQty", "Qty.");
            m_dic.Add("ConsumptionItemFreeCharge", "Free of Charge");
            m_dic.Add("ConsumptionItemTotal", "Total");
            m_dic.Add("ConsumptionItemDelete", "Delete");
            m_dic.Add("Pleaseselectconsumercustomers", "Please select consumer customers");
            m_dic.Add("Theamountisnotsufficienttocoverthisconsumption", "The amount is not sufficient to cover this consumption");
            
            m_dic.Add("Addconsumerrecordsuccess", "Add consumer record success");
            m_dic.Add("Failedtoaddconsumptionrecord", "Failed to add consumption record");
            
            m_dic.Add("CIRecord_Total", "Total");
            m_dic.Add("CIRecord_Discount", "Discount");
            m_dic.Add("CIRecord_Gift", "Free of charge");
            m_dic.Add("CIRecord_Paid", "Paid");
            m_dic.Add("CIRecord_Memo", "Payment Term");
            
            m_dic.Add("Cashsettlement", "Cash settlement");
            m_dic.Add("DepositPaid", "Deposit Paid");
            m_dic.Add("CardNumber", "Card Number");
            m_dic.Add("Emptyinputisnotallowed", "Empty input is not allowed");
            m_dic.Add("Teammemberscanonlyhavecashconsumption", "Team members can only have cash consumption");
            m_dic.Add("Inventoryshortage", "Inventory shortage");
            m_dic.Add("Thereisaninvalidconsumptionrecord", "There is an invalid consumption record");
            #endregion
            #region 46
            m_dic.Add("Remains", "Remains:");
            #endregion
            #region 51
            m_dic.Add("FailedGetTeamInfo", "Failed to get Group's information, please try again.");
            m_dic.Add("TeamCheckOutHint", "please check group members and card's quantity.");
            m_dic.Add("BeSureCheckOut", "Check out, are you sure?");
            m_dic.Add("PleasePayForMoney", "The change must be a positive number.");
            #endregion

            #region();
            m_dic.Add("g_GetNum", "Read ID No.");
            m_dic.Add("g_MadeCard", "Make Card");
            m_dic.Add("g_Operate", "Operate");
            // This key contains a space and differs from MakeCard only by that space. Matching is
            // exact, so with the built-in text GetInfo("Make Card") returns "Operating" while
            // GetInfo("MakeCard") returns "Make Card".
            m_dic.Add("Make Card", "Operating");
            m_dic.Add("Team_ID", "Is Team");
            m_dic.Add("Team_Name", "Team Name");
            m_dic.Add("PleaseDisableReservationListManually", "Update Reservation Record Failed ,Please  Disable Record Manually.");
            m_dic.Add("EmailSettingNull", "Please set email sender first.");
            m_dic.Add("PleaseInput", "Please Input");
            m_dic.Add("IsTeam", "IsTeam");
            #endregion
            #region();
            // The values in this block end in a space or a colon followed by a space. When text is
            // appended, it reads "Version: " followed by the value.
            m_dic.Add("About", "About ");
            m_dic.Add("ProductName", "Product's Name:");
            m_dic.Add("Version", "Version: ");
            m_dic.Add("Copyright", "Copy right: ");
            m_dic.Add("CompanyName", "Company Name: ");
            #endregion
            #region register
            // One slot, for example String.Format(text, 30) gives "Valid Days: 30".
            m_dic.Add("ValidDays", "Valid Days: {0}");
            m_dic.Add("InfoReg01", "Succeed to register");
            m_dic.Add("InfoReg02", "The System will restart.");
            m_dic.Add("InfoReg03", "The System hasn't registered. Do you want to register it now ?");
            // One slot for the number of days, placed between "after" and "days".
            m_dic.Add("InfoReg04", "The system's register key will be overdue after {0} days.");
            #endregion

            m_dic.Add("HaveNoData", "No Data");
            m_dic.Add("Anexceptionoccurred", "An exception occurred");
            m_dic.Add("Oth_ID", "ID ");
            m_dic.Add("CIRecord_Quantity", "Quantity");
            m_dic.Add("CIRecord_Cost", "Cost");
            // This key itself contains a colon and a {0} slot. Lookups must pass exactly that
            // text, braces included, and the same text is the entry name Load searches for in the
            // section.
            m_dic.Add("Totalnumberofrecords:{0}", "Total number of records:{0}");
            m_dic.Add("TravelAgency", "Travel Agency");
            m_dic.Add("GuestGroup", "Guest Group");
            m_dic.Add("GroupGuide", "Group Guide");
            m_dic.Add("IDTypeTeam", "ID Type");
            m_dic.Add("IDNumberTeam", "ID Number");
            m_dic.Add("Member", "Member");
            m_dic.Add("RoomType", "Room Type");
            m_dic.Add("GuestCount", "Guest Count");
            m_dic.Add("StayDay", "Stay Day");
            m_dic.Add("RoomUnitPrice", "Room Unit Price");
            m_dic.Add("RoomDiscount", "Room Discount");
            m_dic.Add("TotalRoomPrice", "Total Room Price");
            m_dic.Add("Change", "Change");
            m_dic.Add("VersionDescription", "Version Description");
            m_dic.Add("SuccessSaveDBSetting", "Save Settings Succeed");
            m_dic.Add("SaveyourOperation", "Continue To Save Operation");
            m_dic.Add("Createdatabasesuccess", "Create Database Succeed");
            m_dic.Add("CreateDatabasesure", "Continue To Create Database");
            m_dic.Add("ConditionRoomName", "Room Name...");
            m_dic.Add("Type_MultipleSelect", "Multiple Select");
            m_dic.Add("Type_SingleSelect", "Single Select");
            m_dic.Add("Type_Blank", "Blank");
            m_dic.Add("Type_Blank_MultipleSelect", "Blank and Multiple Select");
            m_dic.Add("HintNoQuestion", "No any question.");
            m_dic.Add("PleaseACertificateType", "Please Select A Certificate Type.");
        }
        /// <summary>
        /// Fills m_dic once and merges in the language section. If m_dic already has entries it
        /// returns at once, so only the first call does any work. Otherwise it seeds the defaults,
        /// and if the ShowMsgInfos section exists it reads each key from it. A non-empty value from
        /// the section wins; a missing or empty one keeps the built-in text and is added to the
        /// section. For example, if the section translates OK but lacks Cancel, OK gets the
        /// translation, Cancel keeps "Cancel", and a Cancel entry is added.
        /// </summary>
        public static void Load()
        {
            // GetInfo only ever adds keys, so Count never drops back to zero once the defaults are
            // in place. That keeps the merge from repeating.
            if (m_dic.Count == 0)
            {
                // This must run before the section is read, because the loop below walks the
                // default keys to decide what to look up.
                InitializeDic();
                // A null node means the section is not available. In that case the built-in
                // English text stays in force and nothing is written or saved.
                XmlNode xn = LanguageHelper.GetRootNode("ShowMsgInfos");
                if (xn != null)
                {
                    // Merged values are collected in tmp and copied back after the loop, so m_dic
                    // is not modified while the foreach is walking it.
                    Dictionary<string, string> tmp = new Dictionary<string, string>();
                    foreach (KeyValuePair<string, string> item in m_dic)
                    {
                        // The lookup uses the key's exact name, and an empty string counts the
                        // same as an absent entry.
                        string p = LanguageHelper.GetAddNodeValueByName(item.Key.ToString(), xn, false);
                        if (!string.IsNullOrEmpty(p))
                        {
                            // A non-empty value from the section replaces the built-in text for
                            // this key.
                            tmp.Add(item.Key, p);
                        }
                        else
                        {
                            // With no usable value in the section, the built-in text is kept for
                            // this key.
                            tmp.Add(item.Key, item.Value);
                            // Copies the default into the section under the same key, so a later
                            // load finds an entry there.
                            LanguageHelper.SetAddNodeValue(item.Key.ToString(), item.Value, xn, false);
                        }
                    }
                    // Called once after the loop, even when every key was found and nothing was
                    // added.
                    LanguageHelper.Save();
                    foreach (KeyValuePair<string, string> item in tmp)
                    {
                        // The indexer assignment overwrites each default. tmp holds exactly the
                        // keys of m_dic, so no key is added or lost.
                        m_dic[item.Key] = item.Value;
                    }
                }
            }
        }
        /// <summary>
        /// Returns the text for key, trying in order m_dic (defaults merged with the section), then
        /// the ShowMsgInfos section, then defalutValue, then the key itself. A hit from the
        /// section, or a non-empty defalutValue, is cached in m_dic so later calls answer from
        /// memory. GetInfo("NewKey", "Hello") with no entry in the section returns "Hello", caches
        /// it and writes it to the section; GetInfo("NewKey") with neither an entry nor a default
        /// returns "NewKey".
        /// </summary>
        public static string GetInfo(string key,string defalutValue=null)
        {
            // Makes sure the defaults and overrides are loaded. After the first call, this is only
            // a Count check.
            Load();
            // Matching is ordinal and case-sensitive. A null key makes ContainsKey throw
            // ArgumentNullException.
            if (m_dic.ContainsKey(key))
            {
                // For a key already in m_dic, defalutValue is ignored, even if it differs from the
                // stored text.
                return m_dic[key];
            }
            else
            {
                // Only keys missing from m_dic reach this branch, so the section is queried only
                // for keys that neither the built-in list nor an earlier call supplied.
                XmlNode xn = LanguageHelper.GetRootNode("ShowMsgInfos");
                if (xn != null)
                {
                    string item = LanguageHelper.GetAddNodeValueByName(key, xn, false);
                    // An empty value in the section counts as missing, just as it does in Load.
                    if (!string.IsNullOrEmpty(item))
                    {
                        // Cached for the rest of the process. Later calls return this value
                        // without asking the section again.
                        m_dic.Add(key, item);
                        return item;
                    }
                    else if (!string.IsNullOrEmpty(defalutValue))
                    {
                        // A non-empty default is cached, added to the section and saved at once,
                        // whereas Load saves once for all keys together. An empty or null default
                        // instead falls through to returning the key itself.
                        m_dic.Add(key, defalutValue);
                        LanguageHelper.SetAddNodeValue(key, defalutValue, xn, false);
                        LanguageHelper.Save();
                        return defalutValue;
                    }
                    else
                        return key;
        
                }
                else
                {
                    // Without a section, defalutValue is returned as given, which may be null; the
                    // key is not used as a fallback here. Nothing is cached, so each such call
                    // asks LanguageHelper for the section again.
                    return defalutValue;
                }
            }
        }
    }
}
