/*
 * Maps the Template model to rows of the TEMPLATE table over OLE DB: inserts, updates, deletes,
 * single-row and filtered reads, and conversion of a DataRow back into a Template. Single-row
 * methods go through DbHelperOleDb. The batch methods (list Add and both list Updates) go through
 * DbHelperOleDbEx: they call Open before the loop, run one ExecuteSql per item, then call Close.
 * The class has no fields, so no state is kept between calls. Because OLE DB binds parameters by
 * position, each column list, marker list, parameter array and value assignment must stay in the
 * same order.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text;
using OBMEVAN.Data.DBUtility;
using OBMEVAN.Data.IDAL;
using OBMEVAN.Data.Model;

#endregion

namespace OBMEVAN.Data.OleDbDAL
{
    /// <summary>
    ///     TemplateDal
    /// </summary>
    public class TemplateDal : ITemplate
    {
        /// <summary>
        /// Passes the key column name and table name to DbHelperOleDb.GetMaxID and returns its
        /// result unchanged; nothing in this class depends on that value.
        /// </summary>
        public int GetMaxId()
        {
            return DbHelperOleDb.GetMaxID("TEMPLATEID", "TEMPLATE");
        }

        /// <summary>
        /// Returns whatever DbHelperOleDb.Exists reports for the count(1) query over rows whose
        /// TEMPLATEID equals the argument; the id goes in as a parameter, not as SQL text.
        /// </summary>
        public bool Exists(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from TEMPLATE");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            // A single Integer parameter of size 4 matches the one marker in the WHERE clause; its
            // name has to match only for readability, since the OLE DB provider binds by order.
            OleDbParameter[] parameters =
                {
                    new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer, 4)
                };
            parameters[0].Value = TEMPLATEID;
            return DbHelperOleDb.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Inserts each Template in the list on the DbHelperOleDbEx connection, one INSERT per
        /// item, and keeps going past failures so that one bad row does not stop the rest. A null
        /// or empty list returns at once without opening anything.
        /// </summary>
        public void Add(List<Template> list)
        {
            if (list != null && list.Count > 0)
            {
                // Open must come before the loop because every ExecuteSql on DbHelperOleDbEx below
                // runs on what it opens, and the matching Close follows the loop.
                DbHelperOleDbEx.Open();
                // Holds the first exception raised by any insert; later ones are dropped, so only
                // the earliest failure reaches the caller.
                Exception error = null;
                for (int i = 0; i < list.Count; i++)
                {
                    Template model = list[i];
                    StringBuilder strSql = new StringBuilder();
                    strSql.Append("insert into TEMPLATE(");
                    // TEMPLATEID is not in this column list, so whatever the model holds in
                    // TEMPLATEID is ignored on insert. These 27 columns line up one-to-one with
                    // the 27 markers and the 27 parameters below.
                    strSql.Append(
                        "USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
                    strSql.Append(" values (");
                    strSql.Append(
                        "@p_USERID,@p_FINGERID,@p_TEMPLATE,@p_TEMPLATE2,@p_BITMAPPICTURE,@p_BITMAPPICTURE2,@p_BITMAPPICTURE3,@p_BITMAPPICTURE4,@p_USETYPE,@p_EMACHINENUM,@p_TEMPLATE1,@p_Flag,@p_DivisionFP,@p_TEMPLATE4,@p_TEMPLATE3,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_Valid,@p_Fpversion,@p_bio_type,@p_SN,@p_UTime)");
                    // A new parameter array is built for each item; entry i must describe the i-th
                    // marker, for example entry 9 (EMACHINENUM, VarChar size 3) pairs with the
                    // tenth column in the list.
                    OleDbParameter[] parameters =
                        {
                            new OleDbParameter("@p_USERID", OleDbType.Integer, 4),
                            new OleDbParameter("@p_FINGERID", OleDbType.Integer, 4),
                            new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
                            new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
                            new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
                            new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
                            new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
                            new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
                            new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
                            new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar, 3),
                            new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
                            new OleDbParameter("@p_Flag", OleDbType.SmallInt),
                            new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
                            new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
                            new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
                            new OleDbParameter("@p_change_operator", OleDbType.VarChar, 50),
                            new OleDbParameter("@p_change_time", OleDbType.Date),
                            new OleDbParameter("@p_create_operator", OleDbType.VarChar, 50),
                            new OleDbParameter("@p_create_time", OleDbType.Date),
                            new OleDbParameter("@p_delete_operator", OleDbType.VarChar, 50),
                            new OleDbParameter("@p_delete_time", OleDbType.Date),
                            new OleDbParameter("@p_status", OleDbType.Integer, 4),
                            new OleDbParameter("@p_Valid", OleDbType.Integer, 4),
                            new OleDbParameter("@p_Fpversion", OleDbType.VarChar, 50),
                            new OleDbParameter("@p_bio_type", OleDbType.Integer, 4),
                            new OleDbParameter("@p_SN", OleDbType.Integer, 4),
                            new OleDbParameter("@p_UTime", OleDbType.Date)
                        };
                    // Values are assigned by array index, so these indexes have to follow the
                    // array above exactly; a model value left null reaches the parameter as null.
                    parameters[0].Value = model.USERID;
                    parameters[1].Value = model.FINGERID;
                    // The model property TempPlate feeds the TEMPLATE column; every other property
                    // has the same name as its column.
                    parameters[2].Value = model.TempPlate;
                    parameters[3].Value = model.TEMPLATE2;
                    parameters[4].Value = model.BITMAPPICTURE;
                    parameters[5].Value = model.BITMAPPICTURE2;
                    parameters[6].Value = model.BITMAPPICTURE3;
                    parameters[7].Value = model.BITMAPPICTURE4;
                    parameters[8].Value = model.USETYPE;
                    parameters[9].Value = model.EMACHINENUM;
                    parameters[10].Value = model.TEMPLATE1;
                    parameters[11].Value = model.Flag;
                    parameters[12].Value = model.DivisionFP;
                    parameters[13].Value = model.TEMPLATE4;
                    parameters[14].Value = model.TEMPLATE3;
                    parameters[15].Value = model.change_operator;
                    parameters[16].Value = model.change_time;
                    parameters[17].Value = model.create_operator;
                    parameters[18].Value = model.create_time;
                    parameters[19].Value = model.delete_operator;
                    parameters[20].Value = model.delete_time;
                    parameters[21].Value = model.status;
                    parameters[22].Value = model.Valid;
                    parameters[23].Value = model.Fpversion;
                    parameters[24].Value = model.bio_type;
                    parameters[25].Value = model.SN;
                    parameters[26].Value = model.UTime;
                    // Each insert runs in its own try so that a failure on item 2 of 5 still lets
                    // items 3 to 5 be attempted; rows already inserted stay in the table.
                    try
                    {
                        DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
                    }
                    catch (Exception ex)
                    {
                        // Only the first error is recorded; if items 2 and 4 both fail, the caller
                        // sees the exception from item 2.
                        if (error == null) error = ex;
                    }
                }
                // Close runs before the saved exception is thrown, so the connection opened above
                // is closed whether or not any insert failed.
                DbHelperOleDbEx.Close();
                if (error != null) throw error;
            }
        }

        /// <summary>
        /// Inserts one Template through DbHelperOleDb with the same 27 columns and parameter layout
        /// as the list version. It returns the helper's integer result, which Update and Delete in
        /// this class treat as an affected-row count. Any exception from the helper passes straight
        /// to the caller.
        /// </summary>
        public int Add(Template model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into TEMPLATE(");
            strSql.Append(
                "USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime)");
            strSql.Append(" values (");
            strSql.Append(
                "@p_USERID,@p_FINGERID,@p_TEMPLATE,@p_TEMPLATE2,@p_BITMAPPICTURE,@p_BITMAPPICTURE2,@p_BITMAPPICTURE3,@p_BITMAPPICTURE4,@p_USETYPE,@p_EMACHINENUM,@p_TEMPLATE1,@p_Flag,@p_DivisionFP,@p_TEMPLATE4,@p_TEMPLATE3,@p_change_operator,@p_change_time,@p_create_operator,@p_create_time,@p_delete_operator,@p_delete_time,@p_status,@p_Valid,@p_Fpversion,@p_bio_type,@p_SN,@p_UTime)");
            OleDbParameter[] parameters =
                {
                    new OleDbParameter("@p_USERID", OleDbType.Integer, 4),
                    new OleDbParameter("@p_FINGERID", OleDbType.Integer, 4),
                    new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
                    new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
                    new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar, 3),
                    new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
                    new OleDbParameter("@p_Flag", OleDbType.SmallInt),
                    new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
                    new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
                    new OleDbParameter("@p_change_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_change_time", OleDbType.Date),
                    new OleDbParameter("@p_create_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_create_time", OleDbType.Date),
                    new OleDbParameter("@p_delete_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_delete_time", OleDbType.Date),
                    new OleDbParameter("@p_status", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Valid", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Fpversion", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_bio_type", OleDbType.Integer, 4),
                    new OleDbParameter("@p_SN", OleDbType.Integer, 4),
                    new OleDbParameter("@p_UTime", OleDbType.Date)
                };
            parameters[0].Value = model.USERID;
            parameters[1].Value = model.FINGERID;
            parameters[2].Value = model.TempPlate;
            parameters[3].Value = model.TEMPLATE2;
            parameters[4].Value = model.BITMAPPICTURE;
            parameters[5].Value = model.BITMAPPICTURE2;
            parameters[6].Value = model.BITMAPPICTURE3;
            parameters[7].Value = model.BITMAPPICTURE4;
            parameters[8].Value = model.USETYPE;
            parameters[9].Value = model.EMACHINENUM;
            parameters[10].Value = model.TEMPLATE1;
            parameters[11].Value = model.Flag;
            parameters[12].Value = model.DivisionFP;
            parameters[13].Value = model.TEMPLATE4;
            parameters[14].Value = model.TEMPLATE3;
            parameters[15].Value = model.change_operator;
            parameters[16].Value = model.change_time;
            parameters[17].Value = model.create_operator;
            parameters[18].Value = model.create_time;
            parameters[19].Value = model.delete_operator;
            parameters[20].Value = model.delete_time;
            parameters[21].Value = model.status;
            parameters[22].Value = model.Valid;
            parameters[23].Value = model.Fpversion;
            parameters[24].Value = model.bio_type;
            parameters[25].Value = model.SN;
            parameters[26].Value = model.UTime;

            // The row's TEMPLATEID is not read back here, so a caller that needs the new key has
            // to query for it separately.
            return DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Overwrites every column except USERID, FINGERID and TEMPLATEID on the row whose
        /// TEMPLATEID matches model.TEMPLATEID. It returns true when the helper reports at least
        /// one affected row and false otherwise, for example when no row has that id.
        /// </summary>
        public bool Update(Template model)
        {
            // The SET list holds 25 columns and is followed by the WHERE marker, so the parameter
            // array below has 26 entries with the key last.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TEMPLATE set ");
            strSql.Append("TEMPLATE=@p_TEMPLATE,");
            strSql.Append("TEMPLATE2=@p_TEMPLATE2,");
            strSql.Append("BITMAPPICTURE=@p_BITMAPPICTURE,");
            strSql.Append("BITMAPPICTURE2=@p_BITMAPPICTURE2,");
            strSql.Append("BITMAPPICTURE3=@p_BITMAPPICTURE3,");
            strSql.Append("BITMAPPICTURE4=@p_BITMAPPICTURE4,");
            strSql.Append("USETYPE=@p_USETYPE,");
            strSql.Append("EMACHINENUM=@p_EMACHINENUM,");
            strSql.Append("TEMPLATE1=@p_TEMPLATE1,");
            strSql.Append("Flag=@p_Flag,");
            strSql.Append("DivisionFP=@p_DivisionFP,");
            strSql.Append("TEMPLATE4=@p_TEMPLATE4,");
            strSql.Append("TEMPLATE3=@p_TEMPLATE3,");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("Valid=@p_Valid,");
            strSql.Append("Fpversion=@p_Fpversion,");
            strSql.Append("bio_type=@p_bio_type,");
            strSql.Append("SN=@p_SN,");
            strSql.Append("UTime=@p_UTime");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            // The order here mirrors the SET clause and then the WHERE clause; moving TEMPLATEID
            // anywhere but last would bind it to the wrong marker.
            OleDbParameter[] parameters =
                {
                    new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
                    new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
                    new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar, 3),
                    new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
                    new OleDbParameter("@p_Flag", OleDbType.SmallInt),
                    new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
                    new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
                    new OleDbParameter("@p_change_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_change_time", OleDbType.Date),
                    new OleDbParameter("@p_create_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_create_time", OleDbType.Date),
                    new OleDbParameter("@p_delete_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_delete_time", OleDbType.Date),
                    new OleDbParameter("@p_status", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Valid", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Fpversion", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_bio_type", OleDbType.Integer, 4),
                    new OleDbParameter("@p_SN", OleDbType.Integer, 4),
                    new OleDbParameter("@p_UTime", OleDbType.Date),
                    new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer, 4)
                };
            parameters[0].Value = model.TempPlate;
            parameters[1].Value = model.TEMPLATE2;
            parameters[2].Value = model.BITMAPPICTURE;
            parameters[3].Value = model.BITMAPPICTURE2;
            parameters[4].Value = model.BITMAPPICTURE3;
            parameters[5].Value = model.BITMAPPICTURE4;
            parameters[6].Value = model.USETYPE;
            parameters[7].Value = model.EMACHINENUM;
            parameters[8].Value = model.TEMPLATE1;
            parameters[9].Value = model.Flag;
            parameters[10].Value = model.DivisionFP;
            parameters[11].Value = model.TEMPLATE4;
            parameters[12].Value = model.TEMPLATE3;
            parameters[13].Value = model.change_operator;
            parameters[14].Value = model.change_time;
            parameters[15].Value = model.create_operator;
            parameters[16].Value = model.create_time;
            parameters[17].Value = model.delete_operator;
            parameters[18].Value = model.delete_time;
            parameters[19].Value = model.status;
            parameters[20].Value = model.Valid;
            parameters[21].Value = model.Fpversion;
            parameters[22].Value = model.bio_type;
            parameters[23].Value = model.SN;
            parameters[24].Value = model.UTime;
            // Index 25 is the key for the WHERE clause; the model must carry the TEMPLATEID of an
            // existing row for the update to touch anything.
            parameters[25].Value = model.TEMPLATEID;
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            // Any positive count is treated as success, so an id matching several rows also
            // returns true.
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies the same full-column update as Update(Template) to each list item, on one
        /// DbHelperOleDbEx connection. A null or empty list returns before Open.
        /// </summary>
        public void Update(List<Template> list)
        {
            // This early return comes before Open, so nothing needs closing on that path.
            if (list == null || list.Count == 0)
                return;

            StringBuilder strSql = new StringBuilder();
            strSql.Append("update TEMPLATE set ");
            strSql.Append("TEMPLATE=@p_TEMPLATE,");
            strSql.Append("TEMPLATE2=@p_TEMPLATE2,");
            strSql.Append("BITMAPPICTURE=@p_BITMAPPICTURE,");
            strSql.Append("BITMAPPICTURE2=@p_BITMAPPICTURE2,");
            strSql.Append("BITMAPPICTURE3=@p_BITMAPPICTURE3,");
            strSql.Append("BITMAPPICTURE4=@p_BITMAPPICTURE4,");
            strSql.Append("USETYPE=@p_USETYPE,");
            strSql.Append("EMACHINENUM=@p_EMACHINENUM,");
            strSql.Append("TEMPLATE1=@p_TEMPLATE1,");
            strSql.Append("Flag=@p_Flag,");
            strSql.Append("DivisionFP=@p_DivisionFP,");
            strSql.Append("TEMPLATE4=@p_TEMPLATE4,");
            strSql.Append("TEMPLATE3=@p_TEMPLATE3,");
            strSql.Append("change_operator=@p_change_operator,");
            strSql.Append("change_time=@p_change_time,");
            strSql.Append("create_operator=@p_create_operator,");
            strSql.Append("create_time=@p_create_time,");
            strSql.Append("delete_operator=@p_delete_operator,");
            strSql.Append("delete_time=@p_delete_time,");
            strSql.Append("status=@p_status,");
            strSql.Append("Valid=@p_Valid,");
            strSql.Append("Fpversion=@p_Fpversion,");
            strSql.Append("bio_type=@p_bio_type,");
            strSql.Append("SN=@p_SN,");
            strSql.Append("UTime=@p_UTime");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            // The SQL text and the parameter objects are built once and reused for every item;
            // only their Value fields change inside the loop.
            DbHelperOleDbEx.Open();
            // This array is shared by all iterations, so each pass must overwrite all 26 values; a
            // skipped assignment would carry the previous item's value forward.
            OleDbParameter[] parameters =
                {
                    new OleDbParameter("@p_TEMPLATE", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE2", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE3", OleDbType.Binary),
                    new OleDbParameter("@p_BITMAPPICTURE4", OleDbType.Binary),
                    new OleDbParameter("@p_USETYPE", OleDbType.SmallInt),
                    new OleDbParameter("@p_EMACHINENUM", OleDbType.VarChar, 3),
                    new OleDbParameter("@p_TEMPLATE1", OleDbType.Binary),
                    new OleDbParameter("@p_Flag", OleDbType.SmallInt),
                    new OleDbParameter("@p_DivisionFP", OleDbType.SmallInt),
                    new OleDbParameter("@p_TEMPLATE4", OleDbType.Binary),
                    new OleDbParameter("@p_TEMPLATE3", OleDbType.Binary),
                    new OleDbParameter("@p_change_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_change_time", OleDbType.Date),
                    new OleDbParameter("@p_create_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_create_time", OleDbType.Date),
                    new OleDbParameter("@p_delete_operator", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_delete_time", OleDbType.Date),
                    new OleDbParameter("@p_status", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Valid", OleDbType.Integer, 4),
                    new OleDbParameter("@p_Fpversion", OleDbType.VarChar, 50),
                    new OleDbParameter("@p_bio_type", OleDbType.Integer, 4),
                    new OleDbParameter("@p_SN", OleDbType.Integer, 4),
                    new OleDbParameter("@p_UTime", OleDbType.Date),
                    new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer, 4)
                };
            // Items are updated in list order. There is no per-item try here, unlike the list Add,
            // so an exception stops the loop at that item: earlier items stay updated and later
            // ones are not attempted.
            for (int i = 0; i < list.Count; i++)
            {
                Template model = list[i];
                parameters[0].Value = model.TempPlate;
                parameters[1].Value = model.TEMPLATE2;
                parameters[2].Value = model.BITMAPPICTURE;
                parameters[3].Value = model.BITMAPPICTURE2;
                parameters[4].Value = model.BITMAPPICTURE3;
                parameters[5].Value = model.BITMAPPICTURE4;
                parameters[6].Value = model.USETYPE;
                parameters[7].Value = model.EMACHINENUM;
                parameters[8].Value = model.TEMPLATE1;
                parameters[9].Value = model.Flag;
                parameters[10].Value = model.DivisionFP;
                parameters[11].Value = model.TEMPLATE4;
                parameters[12].Value = model.TEMPLATE3;
                parameters[13].Value = model.change_operator;
                parameters[14].Value = model.change_time;
                parameters[15].Value = model.create_operator;
                parameters[16].Value = model.create_time;
                parameters[17].Value = model.delete_operator;
                parameters[18].Value = model.delete_time;
                parameters[19].Value = model.status;
                parameters[20].Value = model.Valid;
                parameters[21].Value = model.Fpversion;
                parameters[22].Value = model.bio_type;
                parameters[23].Value = model.SN;
                parameters[24].Value = model.UTime;
                parameters[25].Value = model.TEMPLATEID;
                // The helper's row count is discarded, so an item whose TEMPLATEID matches no row
                // is passed over silently.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parameters);
            }
            DbHelperOleDbEx.Close();
        }

        /// <summary>
        /// Writes only one template column per item: TEMPLATE3 when FpVersion is 9, and TEMPLATE4
        /// for any other value. For example, FpVersion 10 stores each model's TEMPLATE4 into the
        /// TEMPLATE4 column of the row with that item's TEMPLATEID. A null or empty list does
        /// nothing.
        /// </summary>
        public void Update(List<Template> list, int FpVersion)
        {
            if (list == null || list.Count == 0)
                return;

            StringBuilder strSql = new StringBuilder();
            List<OleDbParameter> parms = new List<OleDbParameter>();

            strSql.Append("update TEMPLATE set ");
            // The column is chosen once for the whole batch; the value picked inside the loop must
            // use the same test, or a column would receive the other field's data.
            if (FpVersion == 9)
            {
                strSql.Append("TEMPLATE3=@TEMPLATE3 ");
                parms.Add(new OleDbParameter("@TEMPLATE3", OleDbType.Binary));
            }
            else
            {
                strSql.Append("TEMPLATE4=@TEMPLATE4 ");
                parms.Add(new OleDbParameter("@TEMPLATE4", OleDbType.Binary));
            }
            // The template marker comes first in the text and the id marker second, which is why
            // parms holds the template parameter at index 0 and the id at index 1.
            strSql.Append(" where TEMPLATEID=@TEMPLATEID ");

            // This parameter is added after the template one so that its position matches the
            // WHERE marker.
            parms.Add(new OleDbParameter("@TEMPLATEID", OleDbType.Integer, 4));

            DbHelperOleDbEx.Open();
            for (int i = 0; i < list.Count; i++)
            {
                Template model = list[i];
                // The same FpVersion == 9 test selects the model field, so the value always
                // matches the column named in the SET clause.
                parms[0].Value = FpVersion == 9 ? model.TEMPLATE3 : model.TEMPLATE4;
                parms[1].Value = model.TEMPLATEID;
                // ToArray builds a new array on each pass, but it holds the same two parameter
                // objects, whose values were just replaced for this item.
                DbHelperOleDbEx.ExecuteSql(strSql.ToString(), parms.ToArray());
            }
            DbHelperOleDbEx.Close();
        }

        /// <summary>
        /// Deletes the row with the given TEMPLATEID through a bound parameter. It returns true
        /// when the helper reports at least one affected row, and false when no row had that id.
        /// </summary>
        public bool Delete(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TEMPLATE ");
            strSql.Append(" where TEMPLATEID=@p_TEMPLATEID");
            OleDbParameter[] parameters = new[]
                {
                    new OleDbParameter("@p_TEMPLATEID", OleDbType.Integer, 4)
                };
            parameters[0].Value = TEMPLATEID;
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString(), parameters);
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes every row whose TEMPLATEID appears in a comma-separated text of integers, in one
        /// statement. If any item fails to parse, it returns false before deleting anything. Null
        /// input also returns false, and so does input that yields no ids.
        /// </summary>
        public bool DeleteList(string TEMPLATEIDlist)
        {
            List<string> ids = new List<string>();
            if (TEMPLATEIDlist != null)
            {
                // Split leaves empty items for doubled or trailing commas: "3,,5" gives "3", ""
                // and "5", and the empty item fails to parse, so the whole call returns false.
                foreach (string item in TEMPLATEIDlist.Split(','))
                {
                    int id;
                    // Spaces around an item are trimmed first, so "3, 7" parses as 3 and 7; text
                    // such as "7a" ends the method with false.
                    if (!int.TryParse(item.Trim(), out id))
                    {
                        return false;
                    }
                    // The parsed number is written back as text, so the IN list is built from
                    // int.ToString output rather than the caller's raw items; "+5" becomes "5".
                    ids.Add(id.ToString());
                }
            }
            // Only reached with null input, since any non-null string yields at least one item
            // that either parses or causes an early return.
            if (ids.Count == 0)
            {
                return false;
            }
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TEMPLATE ");
            // For the input "3, 7,12" the statement becomes delete from TEMPLATE where TEMPLATEID
            // in (3,7,12). Duplicate ids are kept as given and match the same row.
            strSql.Append(" where TEMPLATEID in (" + string.Join(",", ids) + ")  ");
            int rows = DbHelperOleDb.ExecuteSql(strSql.ToString());
            if (rows > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a Template from one row, copying each column that is present and non-empty, and
        /// leaving the model's default for the rest. Every column named here must exist in the
        /// row's table, or the DataRow indexer throws. GetModel and GetList therefore select all 28
        /// columns.
        /// </summary>
        public Template DataConvert(DataRow dr)
        {
            Template model = new Template();
            // A database null arrives as DBNull, whose ToString is the empty string, so this test
            // skips null columns; integer columns are converted through their text form with
            // int.Parse.
            if (dr["TEMPLATEID"] != null && dr["TEMPLATEID"].ToString() != "")
            {
                model.TEMPLATEID = int.Parse(dr["TEMPLATEID"].ToString());
            }
            if (dr["USERID"] != null && dr["USERID"].ToString() != "")
            {
                model.USERID = int.Parse(dr["USERID"].ToString());
            }
            if (dr["FINGERID"] != null && dr["FINGERID"].ToString() != "")
            {
                model.FINGERID = int.Parse(dr["FINGERID"].ToString());
            }
            if (dr["TEMPLATE"] != null && dr["TEMPLATE"].ToString() != "")
            {
                // Binary columns are cast straight to byte[]; a byte array's ToString is its type
                // name, never empty, so a zero-length array still passes the test and is assigned.
                model.TempPlate = (byte[]) (dr["TEMPLATE"]);
            }
            if (dr["TEMPLATE2"] != null && dr["TEMPLATE2"].ToString() != "")
            {
                model.TEMPLATE2 = (byte[]) (dr["TEMPLATE2"]);
            }
            if (dr["BITMAPPICTURE"] != null && dr["BITMAPPICTURE"].ToString() != "")
            {
                model.BITMAPPICTURE = (byte[]) (dr["BITMAPPICTURE"]);
            }
            if (dr["BITMAPPICTURE2"] != null && dr["BITMAPPICTURE2"].ToString() != "")
            {
                model.BITMAPPICTURE2 = (byte[]) (dr["BITMAPPICTURE2"]);
            }
            if (dr["BITMAPPICTURE3"] != null && dr["BITMAPPICTURE3"].ToString() != "")
            {
                model.BITMAPPICTURE3 = (byte[]) (dr["BITMAPPICTURE3"]);
            }
            if (dr["BITMAPPICTURE4"] != null && dr["BITMAPPICTURE4"].ToString() != "")
            {
                model.BITMAPPICTURE4 = (byte[]) (dr["BITMAPPICTURE4"]);
            }
            if (dr["USETYPE"] != null && dr["USETYPE"].ToString() != "")
            {
                // USETYPE is parsed from text, so any stored integer type works as long as the
                // value fits in a short; a larger value makes short.Parse throw.
                model.USETYPE = short.Parse(dr["USETYPE"].ToString());
            }
            if (dr["EMACHINENUM"] != null && dr["EMACHINENUM"].ToString() != "")
            {
                model.EMACHINENUM = dr["EMACHINENUM"].ToString();
            }
            if (dr["TEMPLATE1"] != null && dr["TEMPLATE1"].ToString() != "")
            {
                model.TEMPLATE1 = (byte[]) (dr["TEMPLATE1"]);
            }
            if (dr["Flag"] != null && dr["Flag"].ToString() != "")
            {
                // Flag is unboxed directly rather than parsed, so the column value must be boxed
                // exactly as a short; an int or other numeric type here raises an
                // InvalidCastException.
                model.Flag = (short) (dr["Flag"]);
            }
            if (dr["DivisionFP"] != null && dr["DivisionFP"].ToString() != "")
            {
                model.DivisionFP = short.Parse(dr["DivisionFP"].ToString());
            }
            if (dr["TEMPLATE4"] != null && dr["TEMPLATE4"].ToString() != "")
            {
                model.TEMPLATE4 = (byte[]) (dr["TEMPLATE4"]);
            }
            if (dr["TEMPLATE3"] != null && dr["TEMPLATE3"].ToString() != "")
            {
                model.TEMPLATE3 = (byte[]) (dr["TEMPLATE3"]);
            }
            if (dr["change_operator"] != null && dr["change_operator"].ToString() != "")
            {
                model.change_operator = dr["change_operator"].ToString();
            }
            if (dr["change_time"] != null && dr["change_time"].ToString() != "")
            {
                // Date columns are turned into text and parsed back with DateTime.Parse, so the
                // round trip uses the current culture's date format on both sides.
                model.change_time = DateTime.Parse(dr["change_time"].ToString());
            }
            if (dr["create_operator"] != null && dr["create_operator"].ToString() != "")
            {
                model.create_operator = dr["create_operator"].ToString();
            }
            if (dr["create_time"] != null && dr["create_time"].ToString() != "")
            {
                model.create_time = DateTime.Parse(dr["create_time"].ToString());
            }
            if (dr["delete_operator"] != null && dr["delete_operator"].ToString() != "")
            {
                model.delete_operator = dr["delete_operator"].ToString();
            }
            if (dr["delete_time"] != null && dr["delete_time"].ToString() != "")
            {
                model.delete_time = DateTime.Parse(dr["delete_time"].ToString());
            }
            if (dr["status"] != null && dr["status"].ToString() != "")
            {
                model.status = int.Parse(dr["status"].ToString());
            }
            if (dr["Valid"] != null && dr["Valid"].ToString() != "")
            {
                model.Valid = int.Parse(dr["Valid"].ToString());
            }
            if (dr["Fpversion"] != null && dr["Fpversion"].ToString() != "")
            {
                model.Fpversion = dr["Fpversion"].ToString();
            }
            if (dr["bio_type"] != null && dr["bio_type"].ToString() != "")
            {
                model.bio_type = int.Parse(dr["bio_type"].ToString());
            }
            if (dr["SN"] != null && dr["SN"].ToString() != "")
            {
                model.SN = int.Parse(dr["SN"].ToString());
            }
            if (dr["UTime"] != null && dr["UTime"].ToString() != "")
            {
                model.UTime = DateTime.Parse(dr["UTime"].ToString());
            }
            return model;
        }

        /// <summary>
        /// Reads the row with the given TEMPLATEID and converts the first returned row through
        /// DataConvert. It returns null when the helper gives no DataSet, no table or no rows.
        /// </summary>
        public Template GetModel(int TEMPLATEID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select  ");
            strSql.Append(
                " TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
            strSql.Append(" from TEMPLATE ");
            // The id is an int, so concatenating it adds only its digits, and a minus sign when
            // negative, to the SQL text.
            strSql.Append(" where TEMPLATEID=" + TEMPLATEID);
            DataSet ds = DbHelperOleDb.Query(strSql.ToString());
            // The three checks are nested so that a query returning nothing, or a table with zero
            // rows, ends at the null return rather than throwing.
            if (ds != null)
            {
                if (ds.Tables.Count > 0)
                {
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        return DataConvert(ds.Tables[0].Rows[0]);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Selects all TEMPLATE columns in the order DataConvert reads them, and appends strWhere
        /// verbatim after " where " when it is not blank. strWhere must not be null, since Trim is
        /// called on it directly; pass an empty string to read every row.
        /// </summary>
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append(
                "select TEMPLATEID,USERID,FINGERID,TEMPLATE,TEMPLATE2,BITMAPPICTURE,BITMAPPICTURE2,BITMAPPICTURE3,BITMAPPICTURE4,USETYPE,EMACHINENUM,TEMPLATE1,Flag,DivisionFP,TEMPLATE4,TEMPLATE3,change_operator,change_time,create_operator,create_time,delete_operator,delete_time,status,Valid,Fpversion,bio_type,SN,UTime ");
            strSql.Append(" FROM TEMPLATE ");
            // A whitespace-only filter counts as no filter, so "  " returns the whole table.
            if (strWhere.Trim() != "")
            {
                strSql.Append(" where " + strWhere);
            }
            return DbHelperOleDb.Query(strSql.ToString());
        }

        /// <summary>
        /// </summary>
        /// <returns>key:userid,value : template count</returns>
        public Dictionary<int, int> GetUserId_TemplateCountDic(string Filter)
        {
            // Maps each USERID to the number of TEMPLATE rows it has. For example, a user 5 with
            // three rows yields the entry 5 → 3.
            Dictionary<int, int> dic = new Dictionary<int, int>();
            StringBuilder strSql = new StringBuilder();
            // The count is aliased as TemplateCount so the loop below can read it by name.
            strSql.Append("Select Count(TEMPLATEID) as TemplateCount,USERID From TEMPLATE ");
            if (Filter != null && Filter.Trim() != "")
            {
                // The filter is appended verbatim before GROUP BY, so it must be a plain condition
                // on TEMPLATE rows, without the word "where".
                strSql.Append("where " + Filter);
            }
            // Grouping gives one row per distinct USERID, which keeps the later dic.Add calls from
            // meeting a key twice.
            strSql.Append(" Group by UserId ");
            var dt = DbHelperOleDb.Query(strSql.ToString()).Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                int usrid;
                int templateCount;
                if (!int.TryParse(dr["TemplateCount"].ToString(), out templateCount)) continue;
                // A null USERID group comes back as DBNull, whose text is empty and fails to
                // parse, so that group is skipped rather than added.
                if (!int.TryParse(dr["USERID"].ToString(), out usrid)) continue;
                dic.Add(usrid, templateCount);
            }
            return dic;
        }

        /// <summary>
        /// </summary>
        /// <param name="Fields">Fields to select,separated with ","</param>
        /// <returns></returns>
        public DataTable GetFields(string Fields, string strWhere)
        {
            // Fields is placed into the SELECT list exactly as given, for example
            // "USERID,FINGERID". A null or blank strWhere selects every row, unlike GetList, which
            // requires a non-null string.
            string sql = string.Format("Select {0} From TEMPLATE ", Fields);
            if (!(strWhere == null || strWhere.Trim() == ""))
            {
                sql += "Where " + strWhere;
            }
            // Returns the first table of the helper's DataSet, so the caller gets only the columns
            // named in Fields, in that order.
            return DbHelperOleDb.Query(sql).Tables[0];
        }

        /// <summary>
        /// Runs a DELETE with no condition, which removes every row of TEMPLATE.
        /// </summary>
        public void InitTable()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from TEMPLATE");
            // The helper's result is stored here and not returned, so callers get no indication of
            // how many rows were removed.
            var i = DbHelperOleDb.ExecuteSql(strSql.ToString());
        }
    }
}
