/*
 * Maps a record made of an ID, a name and a linked Tinh to and from MySQL through stored
 * procedures. Each static method opens its own ConnectMySQL in a using block, so no connection is
 * shared between calls and each one is disposed when the method returns. Add, Update and Delete
 * turn the affected-row count into a bool, GetList builds objects from the rows of a DataTable,
 * and Exists reads an output parameter. Errors from the database call itself are caught. The bool
 * methods answer false, Exists answers true, and only GetList records a message in ErrorMsg.
 */
using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;
using System.Data;

namespace DorsaRio.Data
{
    public class DonVi
    {
        private string _IDDonVi;
        private Tinh _Tinh;
        private string _TenDonVi;

        /// <summary>
        /// Shared by every caller; only GetList writes it: cleared when a list call starts and set
        /// when it fails, so it holds the error of the last list call only.
        /// </summary>
        private static string _ErrorMsg;

        // ------------------------------------
        // Public methods

        public DonVi()
        {
            // Strings start empty rather than null, so ToString and the parameters get "" for an
            // unset ID or name; Tinh stays null until a caller sets it.
            this.IDDonVi = "";
            this.Tinh = null;
            this.TenDonVi = "";
        }
        public string IDDonVi { get { return _IDDonVi; } set { _IDDonVi = value; } }
        public Tinh Tinh { get { return _Tinh; } set { _Tinh = value; } }
        public string TenDonVi { get { return _TenDonVi; } set { _TenDonVi = value; } }

        // static

        public static string ErrorMsg { get { return _ErrorMsg; } set { _ErrorMsg = value; } }

        // ------------------------------------
        // Extentions

        public override string ToString()
        {
            return this.IDDonVi + " - " + this.TenDonVi;
        }

        // ------------------------------------
        // CRUD database

        public static bool Add(DonVi donvi)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "donvi_add";
                MySqlParameter _p_IDDonVi = new MySqlParameter("p_IDDonVi", donvi.IDDonVi);
                // Tinh is read here, outside the try, so a DonVi still holding the constructor's
                // null Tinh throws NullReferenceException to the caller instead of returning
                // false.
                MySqlParameter _p_IDTinh = new MySqlParameter("p_IDTinh", donvi.Tinh.IDTinh);
                MySqlParameter _p_TenDonVi = new MySqlParameter("p_TenDonVi", donvi.TenDonVi);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDDonVi, _p_IDTinh, _p_TenDonVi });
                    return r > 0 ? true : false; // Trả về true nếu có ít nhất 1 dòng được insert
                }
                catch (Exception)
                {
                    // Any database error is reported only as false and the exception message is
                    // dropped, so the cause is lost.
                    return false;
                }
            }
        }
        public static bool Update(DonVi donvi)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "donvi_update";
                MySqlParameter _p_IDDonVi = new MySqlParameter("p_IDDonVi", donvi.IDDonVi);
                MySqlParameter _p_IDTinh = new MySqlParameter("p_IDTinh", donvi.Tinh.IDTinh);
                MySqlParameter _p_TenDonVi = new MySqlParameter("p_TenDonVi", donvi.TenDonVi);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDDonVi, _p_IDTinh, _p_TenDonVi });
                    // False covers both a failed call and an update that matched no row for the
                    // given IDDonVi.
                    return r > 0 ? true : false;
                }
                catch  (Exception)
                {
                    return false;
                }
            }
        }
        public static bool Delete(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "donvi_delete";
                MySqlParameter _p_IDDonVi = new MySqlParameter("p_IDDonVi", id);

                try
                {

                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDDonVi });
                    // Zero affected rows, as for an id that is not stored, gives false just as an
                    // error does.
                    return r > 0 ? true : false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public static List<DonVi> GetList()
        {
            List<DonVi> ret = new List<DonVi>();
            ErrorMsg = "";
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "donvi_getlist";
                try
                {
                    // Each row must carry IDDonVi, TenDonVi, IDTinh and TenTinh columns. A missing
                    // one makes the indexer throw ArgumentException, which is caught below and
                    // leaves ret holding only the rows read before it.
                    DataTable dt = oCnn.GetDataTable(_spName, CommandType.StoredProcedure);
                    foreach (DataRow r in dt.Rows)
                    {
                        // DBNull values become "" through ToString, so a row with a NULL TenTinh
                        // still yields an object, with an empty name.
                        DonVi donvi = new DonVi()
                        {
                            IDDonVi = r["IDDonVi"].ToString(),
                            TenDonVi = r["TenDonVi"].ToString(),
                            Tinh = new Tinh()
                            {
                                IDTinh = r["IDTinh"].ToString(),
                                TenTinh = r["TenTinh"].ToString()
                            }
                        };
                        ret.Add(donvi);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                }
            }

            return ret;
        }

        public static bool Exists(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "donvi_exists";
                MySqlParameter _p_ID = new MySqlParameter("p_IDDonVi", id);
                MySqlParameter _p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32) { Direction = ParameterDirection.Output };
                try
                {
                    oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_ID, _p_Exists });
                    // An output value that is not a boxed int, such as DBNull, makes the unboxing
                    // cast throw, and the catch below then answers true.
                    return ((int)_p_Exists.Value == 1) ? true : false;
                }
                catch (Exception)
                {
                    // An error is answered with true, the same as a stored id, so a false answer
                    // always comes from the procedure's output.
                    return true;
                }
            }
        }
    }
}
