/*
 * Moves course–candidate records between MySQL stored procedures and KhoaHocThiSinh objects, each
 * pairing a KhoaHoc with a ThiSinh along with SoBaoDanh, answer counts and result fields. Every
 * static method opens its own ConnectMySQL in a using block and calls one named procedure with
 * MySqlParameter values. It then either maps the returned DataTable rows into new objects or
 * returns the row count reported by ExecuteNonQuery. Loaders reuse the KhoaHoc passed in and build
 * a fresh ThiSinh from the joined columns, filling only the fields that procedure returns.
 * Exceptions are caught inside each method and reported through the shared static ErrorMsg, with a
 * fallback result of null, an empty or partial list, 0 or false, except that both Exists overloads
 * return true. Add writes the new ID back into the object it was given.
 */
using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Data;

namespace DorsaRio.Data
{
    /// <summary>
    /// One object per course–candidate row; it holds a KhoaHoc, a ThiSinh and the row's own fields,
    /// and all database access goes through the static methods below.
    /// </summary>
    public class KhoaHocThiSinh
    {
        #region Member variables

        /// <summary>
        /// Backing store for SoBaoDanh, holding the value after the setter has trimmed it and
        /// removed leading zeros.
        /// </summary>
        private String sobaodanh;
        /// <summary>
        /// Shared by every instance and static call in the process, so a message from one call
        /// stays visible to the next. Get, GetList(KhoaHoc) and GetListImage append with +=, while
        /// the other methods overwrite it, and no method here clears it.
        /// </summary>
        private static String _ErrorMsg;
        #endregion

        #region Public properties
        /// <summary>
        /// Stays -1 from the constructor until a loader reads it or Add copies back the procedure's
        /// p_ID output; UpdateKetQua, SetTrangThaiThi and Update select their row by it.
        /// </summary>
        public int ID { get; set; } // ID
        public KhoaHoc KhoaHoc { get; set; }
        public ThiSinh ThiSinh { get; set; }
        /// <summary>
        /// The public setter is the only way to reset the message, since nothing in this class
        /// empties it between calls.
        /// </summary>
        public static String ErrorMsg { 
            get {
                return _ErrorMsg;
            }
            set {
                _ErrorMsg = value;
            }
        }
        public String SoBaoDanh
        {
            get
            {
                return sobaodanh;
            }
            set
            {
                // value.Trim() throws NullReferenceException on null, so a null assignment never
                // reaches the field.
                String s = value.Trim();
                if (s.Length > 0)
                {
                    // Strips leading zeros but stops at one character, so "  0042 " becomes "42"
                    // and "000" becomes "0"; the s.Length > 1 test keeps s non-empty for the next
                    // s[0] check.
                    for (; s[0] == '0' && s.Length > 1; s = s.Substring(1, s.Length - 1));
                    sobaodanh = s;
                }
                else
                {
                    // An all-whitespace value takes this branch and is stored untrimmed, so "   "
                    // stays "   " rather than becoming empty.
                    sobaodanh = value;
                }
            }
        }
		/// <summary>
		/// No loader in this class reads it and only UpdateKetQua sends it, so the caller must set
		/// it before that call or 0 is sent.
		/// </summary>
		public int Diem_Dat { get; set; }
		public int TraLoiDung { get; set; } // TraLoiDung
		public int TraLoiSai { get; set; } // TraLoiSai
		public int KhongTraLoi { get; set; } // KhongTraLoi
		public String KetQua { get; set; } // KetQua
        public String SoChungChiTotNghiep { get; set; } // SoChungChiTotNghiep
        /// <summary>
        /// SetTrangThaiThi sends this field alone together with ID.
        /// </summary>
        public int Thi { get; set; } // Thi
        public String LoaiBang { get; set; } // LoaiBang
        public String TraLoi { get; set; } // TraLoi
        /// <summary>
        /// Add and Update send it as it stands on the object, whereas UpdateKetQua and
        /// SetTrangThaiThi first overwrite it with the current local time.
        /// </summary>
        public DateTime UpdateTime { get; set; } // UpdateTime
        public String GhiChu { get; set; } // GhiChu
        #endregion
        #region Constructor

        public KhoaHocThiSinh()
        {
            // SoBaoDanh goes through its setter, where "" takes the else branch and stays empty;
            // UpdateTime starts at the moment of construction.
            ID = -1;this.KhoaHoc = null;this.ThiSinh = null;SoBaoDanh = "";Diem_Dat = 0;TraLoiDung = 0;TraLoiSai = 0;KhongTraLoi = 0;KetQua = "";SoChungChiTotNghiep = "";Thi = 0;LoaiBang = "";TraLoi = "";UpdateTime = DateTime.Now;GhiChu = "";
        }
        #endregion
        #region Public methods

        /// <summary>
		/// Load một đối tượng từ database dựa vào khóa chính
		/// </summary>
		/// <returns>Trả về đối tượng cần load</returns>
		public static KhoaHocThiSinh Get(KhoaHoc khoahoc, ThiSinh thisinh)
		{
			using (ConnectMySQL ms = new ConnectMySQL())
			{
				String strSQL = "khoahoc_thisinh_get";
                // khoahoc and thisinh are dereferenced here, outside the try, so a null argument
                // throws NullReferenceException to the caller instead of ending up in ErrorMsg.
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                MySqlParameter p_IDThiSinh = new MySqlParameter("p_IDThiSinh", thisinh.IDThiSinh);
				try
				{
					DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {p_IDKhoaHoc, p_IDThiSinh});
					// Only the first returned row is mapped. Null is returned both when no row
					// matches and when an exception is caught, and only ErrorMsg tells the two
					// apart.
					if (dt.Rows.Count > 0)
					{
						DataRow r = dt.Rows[0];
						KhoaHocThiSinh khts = new KhoaHocThiSinh();
                        khts.ID = Convert.ToInt32(r["ID"]);
                        // The caller's own KhoaHoc and ThiSinh instances are attached as given,
                        // not rebuilt from the row.
                        khts.KhoaHoc = khoahoc;
                        khts.ThiSinh = thisinh;
						// Goes through the setter, so a stored "007" loads as "7".
						khts.SoBaoDanh = r["SoBaoDanh"].ToString();
						// Convert.ToInt32 throws InvalidCastException on a DBNull column, and the
						// catch turns that into a null result; string columns use ToString
						// instead, which yields an empty string for DBNull.
						khts.TraLoiDung = Convert.ToInt32(r["TraLoiDung"]);
						khts.TraLoiSai = Convert.ToInt32(r["TraLoiSai"]);
						khts.KhongTraLoi = Convert.ToInt32(r["KhongTraLoi"]);
						khts.KetQua = r["KetQua"].ToString();
						khts.SoChungChiTotNghiep = r["SoChungChiTotNghiep"].ToString();
						khts.Thi = Convert.ToInt32(r["Thi"]);
						khts.LoaiBang = r["LoaiBang"].ToString();
						khts.TraLoi = r["TraLoi"].ToString();
						khts.UpdateTime = Convert.ToDateTime(r["UpdateTime"]);
						khts.GhiChu = r["GhiChu"].ToString();
						return khts;
					}
					return null;
				}
				catch (Exception ex)
				{
					ErrorMsg += ex.Message;
					return null;
				}
			}
		}

		/// <summary>
		/// Tải danh sách thí sinh của khóa học
		/// </summary>
		public static List<KhoaHocThiSinh> GetList(KhoaHoc khoahoc)
		{
            // The list exists before the call, so the method never returns null. Rows mapped
            // before an exception stay in the list, so a failure can return a partial list.
            List<KhoaHocThiSinh> ds = new List<KhoaHocThiSinh>();
			using (ConnectMySQL ms = new ConnectMySQL())
			{
				String strSQL = "khoahoc_thisinh_getlist";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                
				try
				{
                    DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] { p_IDKhoaHoc });
					foreach (DataRow r in dt.Rows)
					{
						KhoaHocThiSinh khts = new KhoaHocThiSinh();
                        khts.ID = Convert.ToInt32(r["ID"]);
                        khts.KhoaHoc = khoahoc;
                        // Each row gets a new ThiSinh built from the joined candidate columns;
                        // ThiSinh fields not read here keep whatever its constructor gives them.
                        ThiSinh ts = new ThiSinh();
                        ts.IDThiSinh = Convert.ToInt32(r["IDThiSinh"]);
                        ts.MaDangKy = r["Ma_Dang_Ky"].ToString();
                        ts.MaKySH = r["Ma_Ky_SH"].ToString();
                        ts.HoTen = r["HoTen"].ToString();
                        ts.NgaySinh = Convert.ToDateTime(r["NgaySinh"]);
                        ts.DiaChi = r["DiaChi"].ToString();
                        ts.SoCMT = r["SoCMT"].ToString();
                        ts.noidungSH = Convert.ToInt32(r["noidungSH"]);
                        khts.ThiSinh = ts;
						khts.SoBaoDanh = r["SoBaoDanh"].ToString();
						khts.Thi = Convert.ToInt32(r["Thi"]);
						khts.TraLoiDung = Convert.ToInt32(r["TraLoiDung"]);
						khts.TraLoiSai = Convert.ToInt32(r["TraLoiSai"]);
						khts.KhongTraLoi = Convert.ToInt32(r["KhongTraLoi"]);
						khts.KetQua = r["KetQua"].ToString();
						khts.SoChungChiTotNghiep = r["SoChungChiTotNghiep"].ToString();
						khts.LoaiBang = r["LoaiBang"].ToString();
						khts.TraLoi = r["TraLoi"].ToString();
						khts.UpdateTime = Convert.ToDateTime(r["UpdateTime"]);
						// GhiChu and Diem_Dat are not read here and keep the constructor defaults.
						ds.Add(khts);
					}
				}
				catch (Exception ex)
				{
                    ErrorMsg += ex.Message;
				}
			}
			return ds;

		}
        /// <summary>
        /// Tải danh sách ảnh thí sinh của khóa học
        /// </summary>
        public static List<KhoaHocThiSinh> GetListImage(KhoaHoc khoahoc,int startFrom)
        {
            List<KhoaHocThiSinh> ds = new List<KhoaHocThiSinh>();
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "khoahoc_thisinh_getlistimage";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                // startFrom is passed to the procedure unchanged; which rows it selects is decided
                // there.
                MySqlParameter p_StartFrom = new MySqlParameter("p_StartFrom", startFrom);

                try
                {
                    DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] { p_IDKhoaHoc,p_StartFrom });
                    foreach (DataRow r in dt.Rows)
                    {
                        // Only ID and the photo are filled, so SoBaoDanh, the result fields and
                        // every other ThiSinh field keep their defaults.
                        KhoaHocThiSinh khts = new KhoaHocThiSinh();
                        khts.ID = Convert.ToInt32(r["ID"]);
                        khts.KhoaHoc = khoahoc;
                        ThiSinh ts = new ThiSinh();
                        // A candidate without a photo keeps Anh null; a failed call appends its
                        // message to ErrorMsg.
                        if (r["Anh"] != DBNull.Value) ts.Anh = (byte[])r["Anh"];
                        khts.ThiSinh = ts;
                        ds.Add(khts);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg += ex.Message;
                }
            }
            return ds;

        }


		/// <summary>
		/// Tải danh sách thí sinh của khóa học được cập nhật trong số phút gần đây
		/// </summary>
		public static List<KhoaHocThiSinh> GetList(KhoaHoc khoahoc,int minute)
		{
			// Same empty-or-partial list rule as GetList(KhoaHoc).
			List<KhoaHocThiSinh> ds = new List<KhoaHocThiSinh>();
			using (ConnectMySQL ms = new ConnectMySQL())
			{
				String strSQL = "khoahoc_thisinh_getlist_time";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                MySqlParameter p_FromTime = new MySqlParameter("p_FromTime", MySqlDbType.DateTime);
                // The cutoff is the local time minus minute, so with minute = 15 at 10:30 it is
                // 10:15; a negative minute moves the cutoff into the future.
                p_FromTime.Value = DateTime.Now.AddMinutes(-minute);

				try
				{
                    DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] { p_IDKhoaHoc,p_FromTime });
					foreach (DataRow r in dt.Rows)
					{
						KhoaHocThiSinh khts = new KhoaHocThiSinh();
                        khts.ID = Convert.ToInt32(r["ID"]);
                        khts.KhoaHoc = khoahoc;
                        ThiSinh ts = new ThiSinh();
                        ts.IDThiSinh = Convert.ToInt32(r["IDThiSinh"]);
                        ts.HoTen = r["HoTen"].ToString();
                        ts.NgaySinh = Convert.ToDateTime(r["NgaySinh"]);
                        ts.SoCMT = r["SoCMT"].ToString();
                        khts.ThiSinh = ts;
                        khts.SoBaoDanh = r["SoBaoDanh"].ToString();
						khts.TraLoiDung = Convert.ToInt32(r["TraLoiDung"]);
						khts.TraLoiSai = Convert.ToInt32(r["TraLoiSai"]);
						khts.KhongTraLoi = Convert.ToInt32(r["KhongTraLoi"]);
						khts.KetQua = r["KetQua"].ToString();
						khts.SoChungChiTotNghiep = r["SoChungChiTotNghiep"].ToString();
						khts.Thi = Convert.ToInt32(r["Thi"]);
						khts.LoaiBang = r["LoaiBang"].ToString();
						khts.TraLoi = r["TraLoi"].ToString();
						khts.UpdateTime = Convert.ToDateTime(r["UpdateTime"]);
						ds.Add(khts);
					}
				}
				catch (Exception ex)
				{
                    // Writes the backing field directly and replaces any earlier message, unlike
                    // GetList(KhoaHoc), which appends.
                    _ErrorMsg = ex.Message;
				}
			}
			return ds;

        }
        /// <summary>
        /// Tải danh sách báo cáo thí sinh của khóa học theo phân loại
        /// </summary>
        public static List<KhoaHocThiSinh> GetReport(KhoaHoc khoahoc,int phanloai)
        {
            // Same empty-or-partial list rule as the other loaders; only the fields read below are
            // filled.
            List<KhoaHocThiSinh> ds = new List<KhoaHocThiSinh>();
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "report";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khoahoc.IDKhoaHoc);
                // phanloai is passed through unchanged; the report procedure decides which rows it
                // selects.
                MySqlParameter p_PhanLoai = new MySqlParameter("p_PhanLoai", phanloai);

                try
                {
                    DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] { p_IDKhoaHoc,p_PhanLoai});
                    foreach (DataRow r in dt.Rows)
                    {
                        KhoaHocThiSinh khts = new KhoaHocThiSinh();
                        khts.ID = Convert.ToInt32(r["ID"]);
                        khts.KhoaHoc = khoahoc;
                        ThiSinh ts = new ThiSinh();
                        ts.IDThiSinh = Convert.ToInt32(r["IDThiSinh"]);
                        ts.HoTen = r["HoTen"].ToString();
                        ts.NgaySinh = Convert.ToDateTime(r["NgaySinh"]);
                        ts.SoCMT = r["SoCMT"].ToString();
                        ts.DiaChi = r["DiaChi"].ToString();
                        // The row's GhiChu is stored on the candidate, not on khts.GhiChu, which
                        // stays empty.
                        ts.GhiChu = r["GhiChu"].ToString();
                        khts.ThiSinh = ts;
                        khts.SoBaoDanh = r["SoBaoDanh"].ToString();
                        khts.KetQua = r["KetQua"].ToString();
                        khts.LoaiBang = r["LoaiBang"].ToString();
                        khts.Thi = Convert.ToInt32(r["Thi"]);
                        ds.Add(khts);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                }
            }
            return ds;

        }

		/// <summary>
		/// Thêm mới một record dựa vào đối tượng 'khts'
		/// Trả về số record được thêm
		/// </summary>
		public static int Add(KhoaHocThiSinh khts)
		{
			
			using (ConnectMySQL ms = new ConnectMySQL())
			{
				String strSQL = "khoahoc_thisinh_add";
                // Output parameter through which the procedure returns the new row's ID.
                MySqlParameter p_ID = new MySqlParameter("p_ID", MySqlDbType.Int32);
                p_ID.Direction = ParameterDirection.Output;
                // KhoaHoc and ThiSinh must be non-null; they are dereferenced before the try, so a
                // null throws to the caller.
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khts.KhoaHoc.IDKhoaHoc);
                MySqlParameter p_IDThiSinh = new MySqlParameter("p_IDThiSinh", khts.ThiSinh.IDThiSinh);
                MySqlParameter p_SoBaoDanh = new MySqlParameter("p_SoBaoDanh", khts.SoBaoDanh);
                MySqlParameter p_TraLoiDung = new MySqlParameter("p_TraLoiDung", khts.TraLoiDung);
                MySqlParameter p_TraLoiSai = new MySqlParameter("p_TraLoiSai", khts.TraLoiSai);
                MySqlParameter p_KhongTraLoi = new MySqlParameter("p_KhongTraLoi", khts.KhongTraLoi);
                MySqlParameter p_KetQua = new MySqlParameter("p_KetQua", khts.KetQua);
                MySqlParameter p_SoChungChiTotNghiep = new MySqlParameter("p_SoChungChiTotNghiep", khts.SoChungChiTotNghiep);
                MySqlParameter p_Thi = new MySqlParameter("p_Thi", khts.Thi);
                MySqlParameter p_LoaiBang = new MySqlParameter("p_LoaiBang", khts.LoaiBang);
                MySqlParameter p_TraLoi = new MySqlParameter("p_TraLoi", khts.TraLoi);
                MySqlParameter p_UpdateTime = new MySqlParameter("p_UpdateTime", khts.UpdateTime);
                MySqlParameter p_GhiChu = new MySqlParameter("p_GhiChu", khts.GhiChu);
				try
				{
                    int i = ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
						p_ID
                    , p_IDKhoaHoc
						, p_IDThiSinh
						, p_SoBaoDanh
						, p_TraLoiDung
						, p_TraLoiSai
						, p_KhongTraLoi
						, p_KetQua
						, p_SoChungChiTotNghiep
						, p_Thi
						, p_LoaiBang
						, p_TraLoi
						, p_UpdateTime
						, p_GhiChu
                    });
                    // The ID is copied back even when i is 0. If the output stays DBNull,
                    // Convert.ToInt32 throws and the catch returns 0.
                    khts.ID = Convert.ToInt32(p_ID.Value);
                    // A zero count sets a fixed message that replaces any earlier ErrorMsg rather
                    // than appending to it.
                    if(i==0) ErrorMsg = "Lỗi không thêm được thí sinh vào khóa thi!";
                    return i;
                }
				catch (Exception ex)
                {
                    ErrorMsg = "Lỗi trong quá trình thêm thí sinh" + Environment.NewLine + ex.Message;
                    return 0;
				}
			}
		}

        /// <summary>
        /// Cập nhật kết quả thi dựa vào đối tượng 'khts'
        /// Trả về số record được cập nhật
        /// </summary>
        public static int UpdateKetQua(KhoaHocThiSinh khts)
        {
            // The timestamp is written into the caller's object before the call, so it changes
            // even if the update then fails.
            khts.UpdateTime = DateTime.Now;
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "khoahoc_thisinh_update_ketqua";
                // Sends the result fields plus Diem_Dat; SoBaoDanh, LoaiBang and
                // SoChungChiTotNghiep are not sent.
                MySqlParameter p_ID = new MySqlParameter("p_ID", khts.ID);
                MySqlParameter p_DiemDat = new MySqlParameter("p_DiemDat", khts.Diem_Dat);
                MySqlParameter p_TraLoiDung = new MySqlParameter("p_TraLoiDung", khts.TraLoiDung);
                MySqlParameter p_TraLoiSai = new MySqlParameter("p_TraLoiSai", khts.TraLoiSai);
                MySqlParameter p_KhongTraLoi = new MySqlParameter("p_KhongTraLoi", khts.KhongTraLoi);
                MySqlParameter p_KetQua = new MySqlParameter("p_KetQua", khts.KetQua);
                MySqlParameter p_Thi = new MySqlParameter("p_Thi", khts.Thi);
                MySqlParameter p_TraLoi = new MySqlParameter("p_TraLoi", khts.TraLoi);
                MySqlParameter p_UpdateTime = new MySqlParameter("p_UpdateTime", khts.UpdateTime);
                MySqlParameter p_GhiChu = new MySqlParameter("p_GhiChu", khts.GhiChu);
                try
                {
                    int i = ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
						p_ID,p_DiemDat,p_TraLoiDung
						, p_TraLoiSai
						, p_KhongTraLoi
						, p_KetQua
                        ,p_Thi
                        ,p_TraLoi
                        ,p_UpdateTime
						, p_GhiChu
                    });
                    // The count comes from ExecuteNonQuery; 0 means either no row changed or an
                    // exception was caught.
                    return i;
                }
                catch (Exception ex)
                {
                    ErrorMsg = "Lỗi cập nhật kết quả thi: " + Environment.NewLine + ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Cập nhật trạng thái thi dựa vào đối tượng 'khts'
        /// Trả về số record được cập nhật
        /// </summary>
        public static int SetTrangThaiThi(KhoaHocThiSinh khts)
        {
            // The new UpdateTime stays on the object only, because the call passes just ID and
            // Thi.
            khts.UpdateTime = DateTime.Now;
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "khoahoc_thisinh_SetTTThi";
                MySqlParameter p_ID = new MySqlParameter("p_ID", khts.ID);
                MySqlParameter p_Thi = new MySqlParameter("p_Thi", khts.Thi);
                try
                {
                    int i = ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
						p_ID, p_Thi
                    });
                    // 0 means no row changed or the call failed; ErrorMsg is set only in the
                    // second case.
                    return i;
                }
                catch (Exception ex)
                {
                    ErrorMsg = "Lỗi cập nhật trạng thái thi: " + Environment.NewLine + ex.Message;
                    return 0;
                }
            }
        }

        /// <summary>
        /// Trả về số lượng số báo danh hiện có của khóa thi
        /// </summary>
        public static int GetSDBMax(String idKhoaHoc)
        {
            // The course ID comes in as a string here, as in both Exists overloads, while the
            // loaders take a KhoaHoc.
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                // The result is the number of rows the procedure returns, not a value read from
                // them. A failed call also gives 0, with its message in ErrorMsg.
                String strSQL = "sobaodanh_max";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", idKhoaHoc);
                try
                {
                    DataTable dt = ms.GetDataTable(strSQL, CommandType.StoredProcedure, new MySqlParameter[] { p_IDKhoaHoc});
                    if (dt.Rows.Count > 0)
                    {
                        return dt.Rows.Count;
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }



        /// <summary>
		/// Cập nhật một record dựa vào đối tượng 'khts'
		/// Trả về true khi cập nhật thành công và ngược lại
		/// </summary>
		public static bool Update(KhoaHocThiSinh khts)
		{
			using (ConnectMySQL ms = new ConnectMySQL())
			{
				String strSQL = "khoahoc_thisinh_update";
                // ID selects the row; KhoaHoc and ThiSinh are dereferenced before the try and must
                // be non-null.
                MySqlParameter p_ID = new MySqlParameter("p_ID", khts.ID);
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", khts.KhoaHoc.IDKhoaHoc);
                MySqlParameter p_IDThiSinh = new MySqlParameter("p_IDThiSinh", khts.ThiSinh.IDThiSinh);
                MySqlParameter p_SoBaoDanh = new MySqlParameter("p_SoBaoDanh", khts.SoBaoDanh);
                MySqlParameter p_TraLoiDung = new MySqlParameter("p_TraLoiDung", khts.TraLoiDung);
                MySqlParameter p_TraLoiSai = new MySqlParameter("p_TraLoiSai", khts.TraLoiSai);
                MySqlParameter p_KhongTraLoi = new MySqlParameter("p_KhongTraLoi", khts.KhongTraLoi);
                MySqlParameter p_KetQua = new MySqlParameter("p_KetQua", khts.KetQua);
                MySqlParameter p_SoChungChiTotNghiep = new MySqlParameter("p_SoChungChiTotNghiep", khts.SoChungChiTotNghiep);
                MySqlParameter p_Thi = new MySqlParameter("p_Thi", khts.Thi);
                MySqlParameter p_LoaiBang = new MySqlParameter("p_LoaiBang", khts.LoaiBang);
                MySqlParameter p_TraLoi = new MySqlParameter("p_TraLoi", khts.TraLoi);
                // Sends UpdateTime as it stands; unlike UpdateKetQua, this method does not refresh
                // it first.
                MySqlParameter p_UpdateTime = new MySqlParameter("p_UpdateTime", khts.UpdateTime);
                MySqlParameter p_GhiChu = new MySqlParameter("p_GhiChu", khts.GhiChu);
                
				// A failure returns false with its message in ErrorMsg.
				try
				{
                    int i = ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
						p_ID
                    , p_IDKhoaHoc
						, p_IDThiSinh
						, p_SoBaoDanh
						, p_TraLoiDung
						, p_TraLoiSai
						, p_KhongTraLoi
						, p_KetQua
						, p_SoChungChiTotNghiep
						, p_Thi
						, p_LoaiBang
						, p_TraLoi
						, p_UpdateTime
						, p_GhiChu
                    });
					// Any positive count means success; a call that runs but affects 0 rows
					// returns false without touching ErrorMsg.
					return (i > 0);
				}
				catch (Exception ex)
				{
					ErrorMsg = ex.Message;
					return false;
				}
			}
		}
        /// <summary>
        /// Xóa đối tượng dựa vào khóa chính (đối tượng 'KhoaHocThiSinh')
        /// Trả về true khi xóa thành công và ngược lại
        /// </summary>
        public static bool Delete(int idThisinh)
        {
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "khoahoc_thisinh_delete";
                // Passes a candidate ID, not this class's ID, so which rows go and how many
                // depends on the procedure; true means at least one row was affected.
                MySqlParameter p_IDThiSinh = new MySqlParameter("p_IDThiSinh", idThisinh);
                try
                {
                    int i = ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
                        p_IDThiSinh
                    });
                    return (i > 0);
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }
        }
        /// <summary>
        /// Kiểm tra số CMT của thí sinh trong khóa học đã tồn tại hay chưa
        /// </summary>
        public static bool Exists(String idkhoahoc, String cmt)
        {
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "khoahoc_thisinh_socmt_exists";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", idkhoahoc);
                MySqlParameter p_SoCMT = new MySqlParameter("p_SoCMT", cmt);
                // Output flag set by the procedure; only the value 1 counts as a match.
                MySqlParameter p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32);
                p_Exists.Direction = ParameterDirection.Output;
                try
                {
                    ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
                        p_IDKhoaHoc
                        ,p_SoCMT
                        ,p_Exists
                    });
                    // The (int) cast unboxes, so a DBNull or non-Int32 output throws
                    // InvalidCastException and lands in the catch.
                    return ((int)p_Exists.Value == 1);
                }
                catch (Exception)
                {
                    // Any failure returns true, the same answer as a match, and leaves ErrorMsg
                    // untouched.
                    return true;
                }
            }
        }
        /// <summary>
        /// Kiểm tra số báo danh của khóa thi
        /// </summary>
        public static bool Exists(int id, String idkhoahoc, String sobaodanh)
        {
            using (ConnectMySQL ms = new ConnectMySQL())
            {
                String strSQL = "sobaodanh_exists";
                // id is sent along with the course and SoBaoDanh; its role in the check is decided
                // by the procedure.
                MySqlParameter p_ID = new MySqlParameter("p_ID", id);
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", idkhoahoc);
                MySqlParameter p_SoBaoDanh = new MySqlParameter("p_SoBaoDanh", sobaodanh);
                MySqlParameter p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32);
                p_Exists.Direction = ParameterDirection.Output;
                try
                {
                    ms.ExecuteNonQuery(strSQL, CommandType.StoredProcedure, new MySqlParameter[] {
                        p_ID
                        ,p_IDKhoaHoc
                        ,p_SoBaoDanh
                        ,p_Exists
                    });
                    // Same unboxing rule as the CMT check: a DBNull output throws and falls to the
                    // catch.
                    return ((int)p_Exists.Value == 1);
                }
                catch (Exception)
                {
                    // As in the CMT overload, every failure reads as "exists" and no message is
                    // recorded.
                    return true;
                }
            }
        }
        #endregion
    }
}
