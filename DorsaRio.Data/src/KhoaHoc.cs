/*
 * Maps a record to and from MySQL through stored procedures: an id, a name, a linked DonVi, a
 * date, a year number, a bool, two strings and an ETrangThaiThi value. Each static call opens and
 * disposes its own ConnectMySQL, so calls share nothing but the static ErrorMsg. GetList maps
 * DataTable rows to objects, Add and Update send all nine fields as parameters, and Delete and
 * Exists work by id. ResetDataBase runs a procedure with no parameters and returns its row count.
 * Errors in the database calls are caught: the bool methods give false, Exists gives true, and
 * GetList and ResetDataBase write the message to ErrorMsg.
 */
using System;
using System.Collections.Generic;

using MySql.Data.MySqlClient;
using System.Data;

namespace DorsaRio.Data
{
    public class KhoaHoc
    {
        private string _IDKhoaHoc;
        private string _TenKhoaHoc;
        private DonVi _DonVi;
        private DateTime _NgayThi;
        private int _NamHoc;
        private Boolean _Thi;
        private string _HoiDong;
        private string _TrungTam;
        private ETrangThaiThi _TrangThai;

        /// <summary>
        /// Static, so every caller shares it. GetList appends to it, ResetDataBase overwrites it,
        /// and no method here clears it.
        /// </summary>
        private static string _ErrorMsg;

        public string IDKhoaHoc { get { return _IDKhoaHoc; } set { _IDKhoaHoc = value; } }
        public string TenKhoaHoc { get { return _TenKhoaHoc; } set { _TenKhoaHoc = value; } }
        public DonVi DonVi { get { return _DonVi; } set { _DonVi = value; } }
        public DateTime NgayThi { get { return _NgayThi; } set { _NgayThi = value; } }
        public int NamHoc { get { return _NamHoc; } set { _NamHoc = value; } }
        public Boolean Thi { get { return _Thi; } set { _Thi = value; } }
        public string HoiDong { get { return _HoiDong; } set { _HoiDong = value; } }
        public string TrungTam { get { return _TrungTam; } set { _TrungTam = value; } }
        public ETrangThaiThi TrangThai { get { return _TrangThai; } set { _TrangThai = value; } }

        // Static
        public static string ErrorMsg { get { return _ErrorMsg; } set { _ErrorMsg = value; } }

        // Extentions
        public override string ToString()
        {
            return this.TenKhoaHoc;
        }

        // constructor
        public KhoaHoc()
        {
            this.IDKhoaHoc = "";
            this.TenKhoaHoc = "";
            this.DonVi = null;
            // Defaults take the current date and year from the local clock at construction.
            // TrangThai starts at ChuaThi and DonVi stays null until set.
            this.NgayThi = DateTime.Now;
            this.NamHoc = DateTime.Now.Year;
            this.Thi = false;
            this.HoiDong = "";
            this.TrungTam = "";
            this.TrangThai = ETrangThaiThi.ChuaThi;
        }
        public static List<KhoaHoc> GetList()
        {
            List<KhoaHoc> ret = new List<KhoaHoc>();
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "khoahoc_getlist";
                try
                {
                    DataTable dt = oCnn.GetDataTable(_spName, CommandType.StoredProcedure);
                    foreach (DataRow r in dt.Rows)
                    {
                        // A NULL in NgayThi, NamHoc, Thi or TrangThai makes Convert throw
                        // InvalidCastException, which ends the loop with only earlier rows kept,
                        // while NULL string columns just become "". TrangThai is cast from any
                        // integer without checking that it names a member. The nested DonVi gets
                        // only its id and name; its Tinh stays null, so passing it straight to
                        // DonVi.Add or DonVi.Update would throw.
                        KhoaHoc khoahoc = new KhoaHoc()
                        {
                            IDKhoaHoc = r["IDKhoaHoc"].ToString(),
                            TenKhoaHoc = r["TenKhoaHoc"].ToString(),
                            DonVi = new DonVi()
                            {
                                IDDonVi = r["IDDonVi"].ToString(),
                                TenDonVi = r["TenDonVi"].ToString()
                            },
                            NgayThi = Convert.ToDateTime(r["NgayThi"]),
                            NamHoc = Convert.ToInt32(r["NamHoc"]),
                            Thi = Convert.ToBoolean(r["Thi"]),
                            HoiDong = r["HoiDong"].ToString(),
                            TrungTam = r["TrungTam"].ToString(),
                            TrangThai = (ETrangThaiThi)Convert.ToInt32(r["TrangThai"])
                        };
                        ret.Add(khoahoc);
                    }
                }
                catch (Exception ex)
                {
                    // ErrorMsg is null until the first failure, and appending to null yields just
                    // the message. Later failures are concatenated with no separator, so a caller
                    // must clear it before a call to tell whether that call failed.
                    ErrorMsg += ex.Message;
                }
            }

            return ret;
        }

        // ------------------------------------
        // CRUD database

        public static bool Add(KhoaHoc khoahoc)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "khoahoc_add";
                MySqlParameter _p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                // DonVi is dereferenced before the try, so a null DonVi throws to the caller
                // rather than returning false.
                MySqlParameter _p_IDDonVi = new MySqlParameter("p_IDDonVi", khoahoc.DonVi.IDDonVi);
                MySqlParameter _p_TenKhoaHoc = new MySqlParameter("p_TenKhoaHoc", khoahoc.TenKhoaHoc);
                MySqlParameter _p_NgayThi = new MySqlParameter("p_NgayThi", khoahoc.NgayThi);
                MySqlParameter _p_NamHoc = new MySqlParameter("p_NamHoc", khoahoc.NamHoc);
                MySqlParameter _p_Thi = new MySqlParameter("p_Thi", khoahoc.Thi);
                MySqlParameter _p_HoiDong = new MySqlParameter("p_HoiDong", khoahoc.HoiDong);
                MySqlParameter _p_TrungTam = new MySqlParameter("p_TrungTam", khoahoc.TrungTam);
                // The enum goes to the procedure as its integer value, the same number GetList
                // casts back.
                MySqlParameter _p_TrangThai = new MySqlParameter("p_TrangThai", (int)khoahoc.TrangThai);

                try
                {

                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDKhoaHoc, _p_IDDonVi, _p_TenKhoaHoc, _p_NgayThi, _p_NamHoc, _p_Thi, _p_HoiDong, _p_TrungTam, _p_TrangThai });
                    return r > 0 ? true : false;
                }
                catch (Exception)
                {
                    // Errors return false without touching ErrorMsg, so no cause is kept.
                    return false;
                }
            }
        }
        public static bool Update(KhoaHoc khoahoc)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "khoahoc_update";
                MySqlParameter _p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                // As in Add, a null DonVi throws before the try is entered.
                MySqlParameter _p_IDDonVi = new MySqlParameter("p_IDDonVi", khoahoc.DonVi.IDDonVi);
                MySqlParameter _p_TenKhoaHoc = new MySqlParameter("p_TenKhoaHoc", khoahoc.TenKhoaHoc);
                MySqlParameter _p_NgayThi = new MySqlParameter("p_NgayThi", khoahoc.NgayThi);
                MySqlParameter _p_NamHoc = new MySqlParameter("p_NamHoc", khoahoc.NamHoc);
                MySqlParameter _p_Thi = new MySqlParameter("p_Thi", khoahoc.Thi);
                MySqlParameter _p_HoiDong = new MySqlParameter("p_HoiDong", khoahoc.HoiDong);
                MySqlParameter _p_TrungTam = new MySqlParameter("p_TrungTam", khoahoc.TrungTam);
                MySqlParameter _p_TrangThai = new MySqlParameter("p_TrangThai", (int)khoahoc.TrangThai);

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDKhoaHoc, _p_IDDonVi, _p_TenKhoaHoc, _p_NgayThi, _p_NamHoc, _p_Thi, _p_HoiDong, _p_TrungTam, _p_TrangThai });
                    // False covers both an error and an update that matched no row for IDKhoaHoc.
                    return r > 0 ? true : false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        public static bool Delete(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "khoahoc_delete";
                MySqlParameter _p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", id);

                try
                {

                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_IDKhoaHoc });
                    // Zero affected rows gives false, just as an error does.
                    return r > 0 ? true : false;
                }
                catch (Exception )
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns the count ExecuteNonQuery reports, or 0 on error with the message stored in
        /// ErrorMsg. A run that succeeds but reports no rows also returns 0, so clear ErrorMsg
        /// first and check it afterwards to tell the two apart.
        /// </summary>
        public static int ResetDataBase()
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "ResetDataBase";

                try
                {
                    int r = oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure);
                    return r;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }

        public static bool Exists(string id)
        {
            using (ConnectMySQL oCnn = new ConnectMySQL())
            {
                string _spName = "khoahoc_exists";
                MySqlParameter _p_ID = new MySqlParameter("p_IDKhoaHoc", id);
                MySqlParameter _p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32) { Direction = ParameterDirection.Output };
                try
                {
                    oCnn.ExecuteNonQuery(_spName, CommandType.StoredProcedure, new MySqlParameter[] { _p_ID, _p_Exists });
                    // An output that is not a boxed int, such as DBNull, makes the cast throw, and
                    // the catch then answers true.
                    return ((int)_p_Exists.Value == 1) ? true : false;
                }
                catch (Exception)
                {
                    // Errors answer true, the same as a stored id, so only a successful call can
                    // report false.
                    return true;
                }
            }
        }
    }
}
