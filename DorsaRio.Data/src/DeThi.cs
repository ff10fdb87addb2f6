/*
 * Maps exam configurations (exam type, id, question count and a min/max question bound) to and
 * from MySQL stored procedures. GetList loads every row for one exam type. Add inserts a row and
 * writes the id returned by the procedure back onto the object. Update and Delete act on an
 * existing id. Each static method opens its own ConnectMySQL in a using block, so the connection
 * is disposed when the method returns, including on the exception paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

// DeThi: Đề thi (cấu hình các loại đề thi)
namespace DorsaRio.Data
{
    public class DeThi
    {
        #region Thuoc tinh
        private ELoaiDeThi _LoaiDeThi;
        public ELoaiDeThi LoaiDeThi
        {
            get { return _LoaiDeThi; }
            set { _LoaiDeThi = value; }
        }
        
        private int _ID;
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        
        private int _SLCauHoi;
        public int SLCauHoi
        {
            get { return _SLCauHoi; }
            set { _SLCauHoi = value; }
        }
        
        private int _CauHoiMin;
        public int CauHoiMin
        {
            get { return _CauHoiMin; }
            set { _CauHoiMin = value; }
        }
        
        private int _CauHoiMax;
        public int CauHoiMax
        {
            get { return _CauHoiMax; }
            set { _CauHoiMax = value; }
        }

        /// <summary>
        /// Static, so one value is shared by every DeThi and every caller. GetList sets it on
        /// failure and never clears it on success, so it can still hold a message from an earlier
        /// call.
        /// </summary>
        private static string _ErrorMsg;
        public static string ErrorMsg
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; }
        }
        #endregion

        #region Khoi tao
        /// <summary>
        /// ID stays -1 until Add or GetList assigns a database id, and the question counts start at
        /// zero.
        /// </summary>
        public DeThi()
        {
            this.LoaiDeThi = ELoaiDeThi.A1;
            this.ID = -1;

            this.SLCauHoi = 0;
            this.CauHoiMin = 0;
            this.CauHoiMax = 0;
        }
        #endregion

        #region Phuong thuc static
        // Get list
        public static List<DeThi> GetList(ELoaiDeThi loaidethi)
        {
            List<DeThi> lst = new List<DeThi>();

            using (ConnectMySQL conn = new ConnectMySQL())
            {
                string spName = "dethi_getlist";
                MySqlParameter p_LoaiDeThi = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                // The enum is sent as its underlying int, so the procedure sees the numeric value,
                // not the name.
                p_LoaiDeThi.Value = (int)loaidethi;

                try
                {
                    DataTable dtb = conn.GetDataTable(spName, CommandType.StoredProcedure, p_LoaiDeThi);
                    foreach (DataRow dr in dtb.Rows)
                    {
                        // LoaiDeThi is copied from the argument, not read from the row.
                        // Convert.ToInt32 throws on a DBNull column. That throw is caught below,
                        // and any rows already added stay in lst.
                        DeThi thongtin = new DeThi ()
                        {
                            LoaiDeThi = loaidethi,
                            ID = Convert.ToInt32(dr["ID"]),
                            SLCauHoi = Convert.ToInt32(dr["SLCauHoi"]),
                            CauHoiMin = Convert.ToInt32(dr["CauHoiMin"]),
                            CauHoiMax = Convert.ToInt32(dr["CauHoiMax"]),
                        };
                        lst.Add(thongtin);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                }
                // Reached after an error too. An empty list can mean either no rows or a failure,
                // and only ErrorMsg tells these apart.
                return lst;
            }
        }

        // ADD
        public static bool Add(DeThi dethi)
        {
            using (ConnectMySQL conn = new ConnectMySQL())
            {
                string spName = "dethi_add";
                MySqlParameter p_LoaiDeThi = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                p_LoaiDeThi.Value = (int)dethi.LoaiDeThi;
                MySqlParameter p_ID = new MySqlParameter("p_ID", MySqlDbType.Int32);
                p_ID.Direction = ParameterDirection.Output;
                // This constructor infers the parameter type from the boxed int value.
                MySqlParameter p_SLCauHoi = new MySqlParameter("p_SLCauHoi", dethi.SLCauHoi);
                MySqlParameter p_CauHoiMin = new MySqlParameter("p_CauHoiMin", dethi.CauHoiMin);
                MySqlParameter p_CauHoiMax = new MySqlParameter("p_CauHoiMax", dethi.CauHoiMax);

                try
                {
                    int kq = conn.ExecuteNonQuery(spName, CommandType.StoredProcedure, p_LoaiDeThi, p_ID, p_SLCauHoi, p_CauHoiMin, p_CauHoiMax);
                    dethi.ID = Convert.ToInt32(p_ID.Value);
                    // Success requires the count returned by ExecuteNonQuery to be above zero.
                    return (kq > 0);
                }
                catch (Exception ex)
                {
                    // The exception is dropped and ErrorMsg is left untouched, so the caller sees
                    // only false.
                    return false;
                }
            }
        }

        // UPDATE
        public static bool Update(DeThi dethi)
        {
            using (ConnectMySQL conn = new ConnectMySQL())
            {
                string spName = "dethi_update";
                // The row is chosen by ID alone. LoaiDeThi is not sent, so Update cannot change an
                // entry's exam type.
                MySqlParameter p_ID = new MySqlParameter("p_ID", dethi.ID);
                MySqlParameter p_SLCauHoi = new MySqlParameter("p_SLCauHoi", dethi.SLCauHoi);
                MySqlParameter p_CauHoiMin = new MySqlParameter("p_CauHoiMin", dethi.CauHoiMin);
                MySqlParameter p_CauHoiMax = new MySqlParameter("p_CauHoiMax", dethi.CauHoiMax);
                try
                {
                    int kq = conn.ExecuteNonQuery(spName, CommandType.StoredProcedure, p_ID, p_SLCauHoi, p_CauHoiMin, p_CauHoiMax);
                    dethi.ID = Convert.ToInt32(p_ID.Value);
                    return (kq > 0);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }

        // DELETE
        public static bool Delete(int id)
        {
            using (ConnectMySQL conn = new ConnectMySQL())
            {
                string spName = "dethi_delete";
                MySqlParameter p_ID = new MySqlParameter("p_ID", id);
                try
                {
                    int kq = conn.ExecuteNonQuery(spName, CommandType.StoredProcedure, p_ID);
                    // False covers both a thrown exception and a zero count, with nothing to tell
                    // the two apart.
                    return (kq > 0);
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
        }
        #endregion

    }
}
