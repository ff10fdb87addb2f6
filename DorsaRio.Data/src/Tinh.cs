/*
 * Maps a record of just an id and a name to and from MySQL through stored procedures, with no
 * linked objects. Every static method opens and disposes its own ConnectMySQL. GetList maps
 * DataTable rows and logs its failure to the static ErrorMsg, Add, Update and Delete turn the
 * affected-row count into a bool, and Exists reads an output parameter. Errors from the database
 * call itself are caught and do not reach the caller.
 */
using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;
using System.Data;

namespace DorsaRio.Data
{
    public class Tinh
    {
        private string _IDTinh;
        private string _TenTinh;
        /// <summary>
        /// Static, so every caller and thread sees the same value, set by whichever GetList call
        /// ran last.
        /// </summary>
        private static string _ErrorMsg;

        public string IDTinh { get { return _IDTinh; } set { _IDTinh = value; } }
        public string TenTinh { get { return _TenTinh; } set { _TenTinh = value; } }
        public static string ErrorMsg { get { return _ErrorMsg; } set { _ErrorMsg = value; } }

        // Extentions
        public override string ToString()
        {
            return this.IDTinh + " - " + this.TenTinh;
        }

        // constructor
        public Tinh()
        {
            // Empty strings, not null, so ToString gives " - " for a fresh object.
            this.IDTinh = "";
            this.TenTinh = "";
        }
        /// <summary>
        /// An empty list may mean either no provinces or a failed query; ErrorMsg is cleared when
        /// the call starts and holds the error when it fails.
        /// </summary>
        public static List<Tinh> GetList()
        {
            List<Tinh> ret = new List<Tinh>();
            ErrorMsg = "";
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "tinh_getlist";
                try
                {
                    DataTable dt = oCnn.GetDataTable(_spName, CommandType.StoredProcedure);
                    foreach (DataRow r in dt.Rows)
                    {
                        // IDTinh and TenTinh must both be columns of the result. A missing one
                        // throws inside the loop, is caught, and leaves ret with the rows read
                        // before it. A NULL value becomes "".
                        Tinh tinh = new Tinh()
                        {
                            IDTinh = r["IDTinh"].ToString(),
                            TenTinh = r["TenTinh"].ToString()
                        };
                        ret.Add(tinh);
                    }
                }
                catch (Exception ex) { ErrorMsg = ex.Message; }
            }

            return ret;
        }

        public static bool Add(Tinh tinh)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "tinh_add";
                MySqlParameter _p_IDTinh = new MySqlParameter("p_IDTinh", tinh.IDTinh);
                MySqlParameter _p_TenTinh = new MySqlParameter("p_TenTinh", tinh.TenTinh);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDTinh, _p_TenTinh });
                    // Zero affected rows and an error both give false, and no message is kept.
                    return r > 0 ? true : false;
                }
                catch (Exception )
                {
                    return false;
                }
            }
        }
        public static bool Update(Tinh tinh)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "tinh_update";
                MySqlParameter _p_IDTinh = new MySqlParameter("p_IDTinh", tinh.IDTinh);
                MySqlParameter _p_TenTinh = new MySqlParameter("p_TenTinh", tinh.TenTinh);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDTinh, _p_TenTinh });
                    // False also covers an update that matched no stored IDTinh.
                    return r > 0 ? true : false;
                }
                catch (Exception )
                {
                    return false;
                }
            }
        }
        public static bool Delete(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "tinh_delete";
                MySqlParameter _p_IDTinh = new MySqlParameter("p_IDTinh", id);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDTinh });
                    // Zero affected rows, as for an id not stored, gives false just as an error
                    // does.
                    return r > 0 ? true : false;
                }
                catch (Exception )
                {
                    return false;
                }
            }
        }
        public static bool Exists(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "tinh_exists";
                MySqlParameter _p_ID = new MySqlParameter("p_IDTinh", id);
                MySqlParameter _p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32) { Direction = ParameterDirection.Output };
                try
                {
                    oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] {_p_ID, _p_Exists });
                    // Only an output of exactly 1 gives true; any other number gives false, and
                    // DBNull makes the cast throw into the catch.
                    return ((int)_p_Exists.Value == 1) ? true : false;
                }
                catch (Exception )
                {
                    // An error answers true, so false only ever comes from a successful procedure
                    // call.
                    return true;
                }
            }
        }
    }
}
