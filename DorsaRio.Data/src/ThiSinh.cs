/*
 * Maps a ThiSinh record to an object and wraps each MySQL stored procedure that reads or writes it
 * in a static method. Every method opens its own ConnectMySQL in a using block, builds
 * MySqlParameter objects from the object's properties, and, for reads, copies result columns back
 * into a new ThiSinh. Exceptions raised inside each try block are caught and written to the static
 * ErrorMsg, which every instance and call shares. The caller learns of the failure through a
 * return value: null, 0, -1 or false, depending on the method. The constructor also clears
 * ErrorMsg, so read it right after the call that failed. The read methods fill different subsets
 * of the properties.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using MySql.Data.MySqlClient;

namespace DorsaRio.Data
{
    public class ThiSinh
    {
        /// <summary>
        /// Image size of 300 wide by 400 high, a 3:4 width-to-height ratio. This class never reads
        /// these fields. They are static and not readonly, so any code that changes them changes
        /// them for every caller.
        /// </summary>
        public static int CHIEU_RONG_ANH = 300;
        public static int CHIEU_CAO_ANH = 400;

        #region "Properties"
        #region IDThiSinh
        /// <summary>
        /// Starts at -1 from the constructor. Both Add overloads overwrite it with the output id
        /// from the stored procedure.
        /// </summary>
        private int _IDThiSinh;
        public int IDThiSinh
        {
            get { return _IDThiSinh; }
            set { _IDThiSinh = value; }
        }
        #endregion
        #region MaDangKy
        private string _MaDangKy;
        public string MaDangKy
        {
            get { return _MaDangKy; }
            set { _MaDangKy = value; }
        }
        #endregion
        #region MaKySH
        private string _MaKySH;
        public string MaKySH
        {
            get { return _MaKySH; }
            set { _MaKySH = value; }
        }
        #endregion
        #region HoTen
        private string _HoTen;
        public string HoTen
        {
            get { return _HoTen; }
            set { _HoTen = value; }
        }
        #endregion
        #region GioiTinh
        private string _GioiTinh;
        public string GioiTinh
        {
            get { return _GioiTinh; }
            set { _GioiTinh = value; }
        }
        #endregion
        #region NgaySinh
        private DateTime _NgaySinh;
        public DateTime NgaySinh
        {
            get { return _NgaySinh; }
            set { _NgaySinh = value; }
        }
        #endregion
        #region SoCMT
        private string _SoCMT;
        public string SoCMT
        {
            get { return _SoCMT; }
            set { _SoCMT = value; }
        }
        #endregion
        #region DiaChi
        private string _DiaChi;
        public string DiaChi
        {
            get { return _DiaChi; }
            set { _DiaChi = value; }
        }
        #endregion
        #region QuocTich
        private string _QuocTich;
        public string QuocTich
        {
            get { return _QuocTich; }
            set { _QuocTich = value; }
        }
        #endregion
        #region VanHoa
        private string _VanHoa;
        public string VanHoa
        {
            get { return _VanHoa; }
            set { _VanHoa = value; }
        }
        #endregion
        #region SucKhoe
        private string _SucKhoe;
        public string SucKhoe
        {
            get { return _SucKhoe; }
            set { _SucKhoe = value; }
        }
        #endregion
        #region GplxDaCo
        private string _GplxDaCo;
        public string GplxDaCo
        {
            get { return _GplxDaCo; }
            set { _GplxDaCo = value; }
        }
        #endregion
        #region noidungSH
        /// <summary>
        /// Only GetList reads this column, through Convert.ToInt16 widened to int. Both Add
        /// overloads send it, and neither Update overload does.
        /// </summary>
        private int _noidungSH;
        public int noidungSH
        {
            get { return _noidungSH; }
            set { _noidungSH = value; }
        }
        #endregion
        #region ThamNien
        private int _ThamNien;
        public int ThamNien
        {
            get { return _ThamNien; }
            set { _ThamNien = value; }
        }
        #endregion
        #region SoKm
        private int _SoKm;
        public int SoKm
        {
            get { return _SoKm; }
            set { _SoKm = value; }
        }
        #endregion
        #region GhiChu
        private string _GhiChu;
        public string GhiChu
        {
            get { return _GhiChu; }
            set { _GhiChu = value; }
        }
        #endregion
        #region Anh
        /// <summary>
        /// Raw image bytes. Get(string, string) and Get(int) set it to null when the column is
        /// DBNull. GetList never loads it.
        /// </summary>
        private byte[] _Anh;
        public byte[] Anh
        {
            get { return _Anh; }
            set { _Anh = value; }
        }
        #endregion
        #region DuongDanAnh
        /// <summary>
        /// Both Get overloads read it. Only the Add overloads write it, as p_PathAnh. The
        /// constructor leaves it null.
        /// </summary>
        private string _DuongDanAnh;
        public string DuongDanAnh
        {
            get { return _DuongDanAnh; }
            set { _DuongDanAnh = value; }
        }
        #endregion

        /// <summary>
        /// One static slot for the whole class, so the last failing call, or the last constructor
        /// run, decides what it holds.
        /// </summary>
        private static string _ErrorMsg;
        public static string ErrorMsg
        {
            get { return ThiSinh._ErrorMsg; }
            set { ThiSinh._ErrorMsg = value; }
        }
        /// <summary>
        /// Every word of HoTen except the last, rejoined with single spaces. Example: "A  B C"
        /// splits, with empty entries removed, into [A, B, C] and returns "A B". A name with fewer
        /// than two words returns "". A null HoTen makes Split throw NullReferenceException.
        /// </summary>
        public string HoDem
        {
            get
            {
                // RemoveEmptyEntries makes repeated spaces count as one separator, so they never
                // produce empty words.
                string[] arrHoTen = this.HoTen.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrHoTen.Length < 2) return "";
                StringBuilder sbHoDem = new StringBuilder();
                for (int i = 0; i < (arrHoTen.Length - 1); i++)
                {
                    sbHoDem.Append(arrHoTen[i] + " ");
                }
                // Trim removes the trailing space added after the last word in the loop.
                return sbHoDem.ToString().Trim();
            }
        }
        /// <summary>
        /// Last word of HoTen. Example: "A B C" gives "C", a single word gives that word, and an
        /// empty or all-space name gives "". Together with HoDem it rebuilds the full name for
        /// names of two or more words.
        /// </summary>
        public string Ten
        {
            get
            {
                string[] arrHoTen = this.HoTen.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrHoTen.Length > 0) return arrHoTen[arrHoTen.Length - 1];
                return "";
            }
        }

        /// <summary>
        /// Only Get(string, string) fills this object, and it sets only IDKhoaHoc on its KhoaHoc.
        /// Add(ThiSinh) dereferences KHTS.KhoaHoc, so that overload needs both to be non-null.
        /// </summary>
        private KhoaHocThiSinh _KhoaHocThiSinh;
        public KhoaHocThiSinh KHTS
        {
            get { return _KhoaHocThiSinh; }
            set { _KhoaHocThiSinh = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Gives every string property "", except DuongDanAnh, which stays null. Numbers become 0,
        /// IDThiSinh becomes -1 and NgaySinh becomes the current local time. Each construction also
        /// resets the shared ErrorMsg to "", including the objects built inside Get and GetList.
        /// </summary>
        public ThiSinh()
        {
            this.IDThiSinh			= -1;
            this.HoTen				= "";
            this.GioiTinh			= "";
            this.MaDangKy			= "";
            this.MaKySH				= "";
            this.NgaySinh			= DateTime.Now;
            this.SoCMT				= "";
            this.DiaChi				= "";
            this.QuocTich			= "";
            this.VanHoa				= "";
            this.SucKhoe			= "";
            this.GplxDaCo			= "";
            this.noidungSH          = 0;
            this.ThamNien			= 0;
            this.SoKm				= 0;
            this.GhiChu				= "";
            this.Anh				= null;
            ThiSinh.ErrorMsg		= "";
        }
        #endregion

        #region ToString
        /// <summary>
        /// Anything that formats a ThiSinh as text shows only HoTen.
        /// </summary>
        public override string ToString()
        {
            return this.HoTen;
        }
        #endregion

        #region GetAnh
        /// <summary>
        /// Returns the first row's Anh bytes from thisinh_get_anh, queried by id through p_ID. It
        /// returns null when no row comes back. A DBNull image also gives null: the cast to byte[]
        /// throws InvalidCastException, which the catch turns into null. Unlike the other methods,
        /// this one never sets ErrorMsg, so a failure looks the same as having no image.
        /// </summary>
        public static byte[] GetAnh(int id, string idkhoahoc)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_get_anh";
                MySqlParameter p_ID = new MySqlParameter("p_ID", id);
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", idkhoahoc);
                try
                {
                    DataTable dtResult = cm.GetDataTable(strSql, CommandType.StoredProcedure, p_ID);
                    if (dtResult.Rows.Count > 0)
                    {
                        DataRow row = dtResult.Rows[0];
                        return (byte[])row["Anh"];
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        #endregion
        #region GetbySBD
        /// <summary>
        /// Looks up one record by course id and SoBaoDanh through thisinh_get_sbd. Only this lookup
        /// also builds KHTS from the same row. KHTS gets the score counts, the result and a KhoaHoc
        /// that carries only IDKhoaHoc. noidungSH is not read and stays 0. If no row matches,
        /// ErrorMsg names the SoBaoDanh and the method returns null. A DBNull in a converted
        /// column, such as NgaySinh or ThamNien, throws inside the try, which sets ErrorMsg and
        /// also returns null.
        /// </summary>
        public static ThiSinh Get(string idkhoahoc, string sobaodanh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_get_sbd";
                MySqlParameter p_IDKhoaHoc = new MySqlParameter("p_IDKhoaHoc", idkhoahoc);
                MySqlParameter p_SoBaoDanh = new MySqlParameter("p_SoBaoDanh", sobaodanh);
                try
                {
                    DataTable dtResult = cm.GetDataTable(strSql, CommandType.StoredProcedure, p_IDKhoaHoc, p_SoBaoDanh);
                    if (dtResult.Rows.Count > 0)
                    {
                        DataRow row = dtResult.Rows[0];
                        byte[] Anh = null;
                        // The check is needed because casting DBNull to byte[] would throw and
                        // abort the whole lookup.
                        if (row["Anh"] != DBNull.Value)
                        {
                            Anh = (byte[])row["Anh"];
                        }
                        else Anh = null;

                        ThiSinh thisinh = new ThiSinh
                        {
                            IDThiSinh   = Convert.ToInt32(row["IDThiSinh"]),
                            HoTen       = row["HoTen"].ToString(),
                            GioiTinh    = row["GioiTinh"].ToString(),
                            MaDangKy    = row["Ma_Dang_Ky"].ToString(),
                            MaKySH      = row["Ma_Ky_SH"].ToString(),
                            NgaySinh    = Convert.ToDateTime(row["NgaySinh"]),
                            SoCMT		= row["SoCMT"].ToString(),
                            DiaChi		= row["DiaChi"].ToString(),
                            QuocTich    = row["QuocTich"].ToString(),
                            VanHoa		= row["VanHoa"].ToString(),
                            SucKhoe		= row["SucKhoe"].ToString(),
                            GplxDaCo    = row["GplxDaCo"].ToString(),
                            ThamNien    = Convert.ToInt32(row["ThamNien"]),
                            SoKm		= Convert.ToInt32(row["SoKm"]),
                            GhiChu      = row["GhiChu"].ToString(),
                            DuongDanAnh = row["DuongDanAnh"].ToString(),
                            Anh			= Anh
                        };
                        // Built after the ThiSinh initializer, because KHTS is not part of that
                        // initializer. The constructor never creates it, so without this step it
                        // stays null.
                        thisinh.KHTS = new KhoaHocThiSinh
                        {
                            ID        = Convert.ToInt32(row["ID"]),
                            KhoaHoc   = new KhoaHoc { IDKhoaHoc = row["IDKhoaHoc"].ToString() },
                            SoBaoDanh = row["SoBaoDanh"].ToString(),
                            LoaiBang  = row["LoaiBang"].ToString(),
                            TraLoiDung = Convert.ToInt32(row["TraLoiDung"]),
                            TraLoiSai  = Convert.ToInt32(row["TraLoiSai"]),
                            KhongTraLoi= Convert.ToInt32(row["KhongTraLoi"]),
                            Thi        = Convert.ToInt32(row["Thi"]),
                            KetQua     = row["KetQua"].ToString()
                        };

                        return thisinh;
                    }
                    ErrorMsg = "Không tồn tại thí sinh SBD: " + sobaodanh;
                    return null;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return null;
                }
            }
        }
        #endregion
        #region Get
        /// <summary>
        /// Reads one record by IDThiSinh through thisinh_get with a data reader instead of a
        /// DataTable. It calls cm.Open() first and reads the reader while cm is still inside its
        /// using block. The reader is disposed before cm. Only the first row is used. KHTS is left
        /// null and noidungSH is left 0. On failure, ErrorMsg gets a leading newline before the
        /// exception message, which the other methods do not add.
        /// </summary>
        public static ThiSinh Get(int id)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_get";
                MySqlParameter p_ID = new MySqlParameter("p_ID", id);

                try
                {
                    cm.Open();
                    using (MySqlDataReader dr = cm.CreateDataReader(strSql, CommandType.StoredProcedure, p_ID))
                    {
                        if (dr.Read())
                        {
                            byte[] Anh = null;
                            // The same DBNull guard as in Get(string, string), so a record without
                            // an image still loads.
                            if (dr["Anh"] != DBNull.Value)
                            {
                                Anh = (byte[])dr["Anh"];
                            }
                            else Anh = null;

                            ThiSinh thisinh = new ThiSinh
                            {
                                IDThiSinh      = Convert.ToInt32(dr["IDThiSinh"]),
                                MaDangKy       = dr["Ma_Dang_ky"].ToString(),
                                MaKySH         = dr["Ma_Ky_SH"].ToString(),
                                HoTen		   = dr["HoTen"].ToString(),
                                GioiTinh       = dr["GioiTinh"].ToString(),
                                NgaySinh	   = Convert.ToDateTime(dr["NgaySinh"]),
                                SoCMT		   = dr["SoCMT"].ToString(),
                                DiaChi		   = dr["DiaChi"].ToString(),
                                QuocTich	   = dr["QuocTich"].ToString(),
                                VanHoa		   = dr["VanHoa"].ToString(),
                                SucKhoe		   = dr["SucKhoe"].ToString(),
                                GplxDaCo	   = dr["GplxDaCo"].ToString(),
                                ThamNien	   = Convert.ToInt32(dr["ThamNien"]),
                                SoKm		   = Convert.ToInt32(dr["SoKm"]),
                                GhiChu		   = dr["GhiChu"].ToString(),
                                DuongDanAnh    = dr["DuongDanAnh"].ToString(),
                                Anh			   = Anh
                            };
                            return thisinh;
                        }
                        // No matching row returns null without touching ErrorMsg. That value is
                        // still the "" set by the constructor or an earlier message.
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = Environment.NewLine + ex.Message;
                    return null;
                }
            }
        }
        #endregion
        #region GetList
        /// <summary>
        /// Returns every row of thisinh_getlist as a ThiSinh. The rows come without Anh,
        /// DuongDanAnh or KHTS, but with noidungSH. No rows gives an empty list, never null. If a
        /// row throws midway, the catch keeps the records added before it, so a partial list comes
        /// back with ErrorMsg set.
        /// </summary>
        public static List<ThiSinh> GetList()
        {
            // Created outside the try, so the method can return this list on both success and
            // failure.
            List<ThiSinh> lstthisinh = new List<ThiSinh>();
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_getlist";

                try
                {
                    DataTable dtThiSinh = cm.GetDataTable(strSql, CommandType.StoredProcedure);
                    foreach (DataRow row in dtThiSinh.Rows)
                    {
                        ThiSinh thisinh = new ThiSinh
                        {
                            IDThiSinh   = Convert.ToInt32(row["IDThiSinh"]),
                            MaDangKy    = row["Ma_Dang_Ky"].ToString(),
                            MaKySH      = row["Ma_Ky_SH"].ToString(),
                            HoTen       = row["HoTen"].ToString(),
                            GioiTinh    = row["GioiTinh"].ToString(),
                            NgaySinh    = Convert.ToDateTime(row["NgaySinh"]),
                            SoCMT		= row["SoCMT"].ToString(),
                            DiaChi		= row["DiaChi"].ToString(),
                            QuocTich	= row["QuocTich"].ToString(),
                            VanHoa		= row["VanHoa"].ToString(),
                            SucKhoe		= row["SucKhoe"].ToString(),
                            GplxDaCo	= row["GplxDaCo"].ToString(),
                            noidungSH   = Convert.ToInt16(row["noidungSH"]),
                            ThamNien	= Convert.ToInt32(row["ThamNien"]),
                            SoKm		= Convert.ToInt32(row["SoKm"]),
                            GhiChu		= row["GhiChu"].ToString(),
                        };
                        lstthisinh.Add(thisinh);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                }
            }
            return lstthisinh;
        }
        #endregion
        #region Add
        /// <summary>
        /// Inserts a record through thisinh_add and takes the course id from thisinh.KHTS.KhoaHoc.
        /// The parameters are built before the try block. A null KHTS, KhoaHoc or GioiTinh
        /// therefore throws NullReferenceException to the caller instead of setting ErrorMsg. The
        /// method returns the affected-row count. A count of 0 means the procedure inserted
        /// nothing, which is reported as a duplicate SoBaoDanh. An exception inside the try also
        /// returns 0.
        /// </summary>
        public static int Add(ThiSinh thisinh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_add";
                // Output parameter: the procedure writes the new id here, and it is copied into
                // thisinh.IDThiSinh after the call.
                MySqlParameter p_ID             = new MySqlParameter("p_ID", MySqlDbType.Int32);
                p_ID.Direction                  = ParameterDirection.Output;
                MySqlParameter p_IDKhoaHoc      = new MySqlParameter("p_IDKhoaHoc", thisinh.KHTS.KhoaHoc.IDKhoaHoc);
                MySqlParameter p_MaDK           = new MySqlParameter("p_MaDK", thisinh.MaDangKy);
                MySqlParameter p_MaKySH         = new MySqlParameter("p_MaKySH", thisinh.MaKySH);
                MySqlParameter p_HoTen          = new MySqlParameter("p_HoTen", thisinh.HoTen);
                // The stored value is "M" only for exactly "Nam". Every other value, including "",
                // becomes "F".
                MySqlParameter p_GioiTinh       = new MySqlParameter("p_GioiTinh", (thisinh.GioiTinh.Equals("Nam")) ? "M" : "F");
                MySqlParameter p_NgaySinh       = new MySqlParameter("p_NgaySinh", thisinh.NgaySinh);
                MySqlParameter p_SoCMT          = new MySqlParameter("p_SoCMT", thisinh.SoCMT);
                MySqlParameter p_DiaChi         = new MySqlParameter("p_DiaChi", thisinh.DiaChi);
                MySqlParameter p_QuocTich       = new MySqlParameter("p_QuocTich", thisinh.QuocTich);
                MySqlParameter p_VanHoa         = new MySqlParameter("p_VanHoa", thisinh.VanHoa);
                // Sent as a boolean that is true only for the exact string "True". "true" or "1"
                // become false.
                MySqlParameter p_SucKhoe        = new MySqlParameter("p_SucKhoe", thisinh.SucKhoe == "True");
                MySqlParameter p_GplxDaCo       = new MySqlParameter("p_GplxDaCo", thisinh.GplxDaCo);
                MySqlParameter p_ThamNien       = new MySqlParameter("p_ThamNien", thisinh.ThamNien);
                MySqlParameter p_SoKm           = new MySqlParameter("p_SoKm", thisinh.SoKm);
                MySqlParameter p_GhiChu         = new MySqlParameter("p_GhiChu", thisinh.GhiChu);
                MySqlParameter p_Anh            = new MySqlParameter("p_Anh", thisinh.Anh);
                MySqlParameter p_PathAnh        = new MySqlParameter("p_PathAnh", thisinh.DuongDanAnh);
                MySqlParameter p_noidungSH      = new MySqlParameter("p_noidungSH", thisinh.noidungSH);
                try
                {
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure,
                                          p_ID, p_IDKhoaHoc, p_MaDK, p_MaKySH, p_HoTen, p_GioiTinh, p_NgaySinh,
                                          p_SoCMT, p_DiaChi, p_QuocTich, p_VanHoa, p_SucKhoe, p_GplxDaCo,
                                          p_ThamNien, p_SoKm, p_GhiChu, p_Anh, p_PathAnh, p_noidungSH);
                    // Read even when nUpdate is 0. If p_ID comes back as DBNull, Convert.ToInt32
                    // throws, and the catch returns 0.
                    thisinh.IDThiSinh = Convert.ToInt32(p_ID.Value);
                    if(nUpdate == 0) ErrorMsg = "Trùng số báo danh với thí sinh khác, mời chọn số báo danh khác!";
                    return nUpdate;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Same insert as Add(ThiSinh), but the course id comes from kh, so thisinh.KHTS may be
        /// null. The same M/F mapping and "True" boolean apply, and the same output id is written
        /// back into thisinh.IDThiSinh.
        /// </summary>
        public static int Add(ThiSinh thisinh, KhoaHoc kh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_add";
                MySqlParameter p_ID             = new MySqlParameter("p_ID", MySqlDbType.Int32);
                p_ID.Direction                  = ParameterDirection.Output;
                MySqlParameter p_IDKhoaHoc      = new MySqlParameter("p_IDKhoaHoc", kh.IDKhoaHoc);
                MySqlParameter p_MaDK           = new MySqlParameter("p_MaDK", thisinh.MaDangKy);
                MySqlParameter p_MaKySH         = new MySqlParameter("p_MaKySH", thisinh.MaKySH);
                MySqlParameter p_HoTen          = new MySqlParameter("p_HoTen", thisinh.HoTen);
                MySqlParameter p_GioiTinh       = new MySqlParameter("p_GioiTinh", (thisinh.GioiTinh.Equals("Nam")) ? "M" : "F");
                MySqlParameter p_NgaySinh       = new MySqlParameter("p_NgaySinh", thisinh.NgaySinh);
                MySqlParameter p_SoCMT          = new MySqlParameter("p_SoCMT", thisinh.SoCMT);
                MySqlParameter p_DiaChi         = new MySqlParameter("p_DiaChi", thisinh.DiaChi);
                MySqlParameter p_QuocTich       = new MySqlParameter("p_QuocTich", thisinh.QuocTich);
                MySqlParameter p_VanHoa         = new MySqlParameter("p_VanHoa", thisinh.VanHoa);
                MySqlParameter p_SucKhoe        = new MySqlParameter("p_SucKhoe", thisinh.SucKhoe == "True");
                MySqlParameter p_GplxDaCo       = new MySqlParameter("p_GplxDaCo", thisinh.GplxDaCo);
                MySqlParameter p_ThamNien       = new MySqlParameter("p_ThamNien", thisinh.ThamNien);
                MySqlParameter p_SoKm           = new MySqlParameter("p_SoKm", thisinh.SoKm);
                MySqlParameter p_GhiChu         = new MySqlParameter("p_GhiChu", thisinh.GhiChu);
                MySqlParameter p_Anh            = new MySqlParameter("p_Anh", thisinh.Anh);
                MySqlParameter p_PathAnh        = new MySqlParameter("p_PathAnh", thisinh.DuongDanAnh);
                MySqlParameter p_noidungSH      = new MySqlParameter("p_noidungSH", thisinh.noidungSH);
                try
                {
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure,
                                          p_ID, p_IDKhoaHoc, p_MaDK, p_MaKySH, p_HoTen, p_GioiTinh, p_NgaySinh,
                                          p_SoCMT, p_DiaChi, p_QuocTich, p_VanHoa, p_SucKhoe, p_GplxDaCo,
                                          p_ThamNien, p_SoKm, p_GhiChu, p_Anh, p_PathAnh, p_noidungSH);
                    thisinh.IDThiSinh = Convert.ToInt32(p_ID.Value);
                    if (nUpdate == 0) ErrorMsg = "Trùng số báo danh với thí sinh khác, mời chọn số báo danh khác!";
                    return nUpdate;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }

        #endregion
        #region Update
        /// <summary>
        /// Rewrites the stored fields of the record with this IDThiSinh through thisinh_update.
        /// Unlike Add, this method sends GioiTinh and SucKhoe as the raw strings, with no M/F or
        /// boolean conversion. It does not send DuongDanAnh, noidungSH or any course. It returns
        /// the affected-row count. A count of 0, or an exception, sets ErrorMsg to the image-update
        /// message, and the exception text follows on a new line.
        /// </summary>
        public static int Update(ThiSinh thisinh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_update";
                MySqlParameter p_IDThiSinh  = new MySqlParameter("p_IDThiSinh", thisinh.IDThiSinh);
                MySqlParameter p_MaDK       = new MySqlParameter("p_MaDK", thisinh.MaDangKy);
                MySqlParameter p_MaKySH     = new MySqlParameter("p_MaKySH", thisinh.MaKySH);
                MySqlParameter p_HoTen      = new MySqlParameter("p_HoTen", thisinh.HoTen);
                MySqlParameter p_GioiTinh   = new MySqlParameter("p_GioiTinh", thisinh.GioiTinh);
                MySqlParameter p_NgaySinh   = new MySqlParameter("p_NgaySinh", thisinh.NgaySinh);
                MySqlParameter p_SoCMT      = new MySqlParameter("p_SoCMT", thisinh.SoCMT);
                MySqlParameter p_DiaChi     = new MySqlParameter("p_DiaChi", thisinh.DiaChi);
                MySqlParameter p_QuocTich   = new MySqlParameter("p_QuocTich", thisinh.QuocTich);
                MySqlParameter p_VanHoa     = new MySqlParameter("p_VanHoa", thisinh.VanHoa);
                MySqlParameter p_SucKhoe    = new MySqlParameter("p_SucKhoe", thisinh.SucKhoe);
                MySqlParameter p_GplxDaCo   = new MySqlParameter("p_GplxDaCo", thisinh.GplxDaCo);
                MySqlParameter p_ThamNien   = new MySqlParameter("p_ThamNien", thisinh.ThamNien);
                MySqlParameter p_SoKm       = new MySqlParameter("p_SoKm", thisinh.SoKm);
                MySqlParameter p_GhiChu     = new MySqlParameter("p_GhiChu", thisinh.GhiChu);
                MySqlParameter p_Anh        = new MySqlParameter("p_Anh", thisinh.Anh);
                try
                {
                    // Parameters are passed in a different order from the declarations above. Each
                    // one carries its name, such as p_HoTen or p_IDThiSinh.
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure,
                                          p_IDThiSinh, p_HoTen, p_GioiTinh, p_MaDK, p_MaKySH, p_NgaySinh,
                                          p_SoCMT, p_DiaChi, p_QuocTich, p_VanHoa, p_SucKhoe, p_GplxDaCo,
                                          p_ThamNien, p_SoKm, p_GhiChu, p_Anh);
                    if(nUpdate == 0) ErrorMsg = "Lỗi cập nhật thông tin Ảnh thí sinh!";
                    return nUpdate;
                }
                catch (Exception ex)
                {
                    ErrorMsg = "Lỗi cập nhật thông tin Ảnh thí sinh!" + Environment.NewLine + ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Same as Update(ThiSinh), and also moves the candidate's enrolment to the course kh.
        /// </summary>
        public static int Update(ThiSinh thisinh, KhoaHoc kh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_update_KhoaHoc";
                MySqlParameter p_IDKhoaHoc  = new MySqlParameter("p_IDKhoaHoc", kh.IDKhoaHoc);
                MySqlParameter p_IDThiSinh  = new MySqlParameter("p_IDThiSinh", thisinh.IDThiSinh);
                MySqlParameter p_MaDK       = new MySqlParameter("p_MaDK", thisinh.MaDangKy);
                MySqlParameter p_MaKySH     = new MySqlParameter("p_MaKySH", thisinh.MaKySH);
                MySqlParameter p_HoTen      = new MySqlParameter("p_HoTen", thisinh.HoTen);
                MySqlParameter p_GioiTinh   = new MySqlParameter("p_GioiTinh", thisinh.GioiTinh);
                MySqlParameter p_NgaySinh   = new MySqlParameter("p_NgaySinh", thisinh.NgaySinh);
                MySqlParameter p_SoCMT      = new MySqlParameter("p_SoCMT", thisinh.SoCMT);
                MySqlParameter p_DiaChi     = new MySqlParameter("p_DiaChi", thisinh.DiaChi);
                MySqlParameter p_QuocTich   = new MySqlParameter("p_QuocTich", thisinh.QuocTich);
                MySqlParameter p_VanHoa     = new MySqlParameter("p_VanHoa", thisinh.VanHoa);
                MySqlParameter p_SucKhoe    = new MySqlParameter("p_SucKhoe", thisinh.SucKhoe);
                MySqlParameter p_GplxDaCo   = new MySqlParameter("p_GplxDaCo", thisinh.GplxDaCo);
                MySqlParameter p_ThamNien   = new MySqlParameter("p_ThamNien", thisinh.ThamNien);
                MySqlParameter p_SoKm       = new MySqlParameter("p_SoKm", thisinh.SoKm);
                MySqlParameter p_GhiChu     = new MySqlParameter("p_GhiChu", thisinh.GhiChu);
                MySqlParameter p_Anh        = new MySqlParameter("p_Anh", thisinh.Anh);
                try
                {
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure,
                                          p_IDThiSinh, p_HoTen, p_GioiTinh, p_MaDK, p_MaKySH, p_NgaySinh,
                                          p_SoCMT, p_DiaChi, p_QuocTich, p_VanHoa, p_SucKhoe, p_GplxDaCo,
                                          p_ThamNien, p_SoKm, p_GhiChu, p_Anh, p_IDKhoaHoc);
                    if (nUpdate == 0) ErrorMsg = "Lỗi cập nhật thông tin Ảnh thí sinh!";
                    return nUpdate;
                }
                catch (Exception ex)
                {
                    ErrorMsg = "Lỗi cập nhật thông tin Ảnh thí sinh!" + Environment.NewLine + ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Sends only IDThiSinh and Anh to thisinh_InsertImage, leaving the other fields to the
        /// procedure. Returns true when at least one row was affected. Zero rows returns false
        /// without a message. An exception returns false with ErrorMsg set.
        /// </summary>
        public static bool InsertImage(ThiSinh thisinh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_InsertImage";
                MySqlParameter p_IDThiSinh  = new MySqlParameter("p_IDThiSinh", thisinh.IDThiSinh);
                MySqlParameter p_Anh        = new MySqlParameter("p_Anh", thisinh.Anh);
                try
                {
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure, p_IDThiSinh, p_Anh);
                    return (nUpdate > 0) ? true : false;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }
        }
        #endregion
        #region Delete
        /// <summary>
        /// Deletes by id through thisinh_delete. Returns true only if at least one row was
        /// affected. An id that matches nothing returns false with ErrorMsg untouched, so only the
        /// error case explains itself.
        /// </summary>
        public static bool Delete(int idThiSinh)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "thisinh_delete";
                MySqlParameter p_IDThiSinh = new MySqlParameter("p_IDThiSinh", idThiSinh);
                try
                {
                    int nUpdate = cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure, p_IDThiSinh);
                    return (nUpdate > 0) ? true : false;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }
        }
        #endregion
        
        #region GetMaDK
        /// <summary>
        /// Returns the first column of the first row from MaDK_get_thisinhid, searched by MaDK and
        /// course id. No row returns -1, but an exception returns 0. Callers must treat both values
        /// as "no id" to tell a real id apart.
        /// </summary>
        public static int GetMaDK(string MaDK, string strIDKhoaThi)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "MaDK_get_thisinhid";
                MySqlParameter p_MaDK = new MySqlParameter("p_MaDK", MaDK);
                MySqlParameter p_IDKhoaThi = new MySqlParameter("p_IDKhoaThi", strIDKhoaThi);
                try
                {
                    DataTable dtResult = cm.GetDataTable(strSql, CommandType.StoredProcedure,  p_MaDK, p_IDKhoaThi);
                    if (dtResult.Rows.Count > 0)
                    {
                        // Convert.ToInt32 accepts any numeric column type, so this works whether
                        // the procedure returns INT or BIGINT. A DBNull here throws, and the catch
                        // turns that into 0.
                        return Convert.ToInt32(dtResult.Rows[0][0]);
                    }
                    return -1;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }
        #endregion
        #region GetSoCMT
        /// <summary>
        /// Lấy ID Thí sinh theo số Chứng minh thư
        /// </summary>
        /// <param name="socmt">Số chứng minh thư</param>
        /// <returns>ID Thí sinh theo Số chứng minh thư</returns>
        public static int GetSoCMT(string socmt)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "socmt_get_thisinhid";
                MySqlParameter p_SoCMT = new MySqlParameter("p_SoCMT", socmt);
                try
                {
                    DataTable dtResult = cm.GetDataTable(strSql, CommandType.StoredProcedure, p_SoCMT);
                    if (dtResult.Rows.Count > 0)
                    {
                        return Convert.ToInt32(dtResult.Rows[0][0]);
                    }
                    return -1;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return -1;
                }
            }
        }
        /// <summary>
        /// Calls the same procedure as GetSoCMT, socmt_get_thisinhid, but also passes p_IDKhoaThi
        /// to narrow the search to one course. As in GetSoCMT, both "not found" and an exception
        /// return -1.
        /// </summary>
        public static int GetID(string socmt, string strIDKhoaThi)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "socmt_get_thisinhid";
                MySqlParameter p_SoCMT      = new MySqlParameter("p_SoCMT", socmt);
                MySqlParameter p_IDKhoaThi  = new MySqlParameter("p_IDKhoaThi", strIDKhoaThi);
                try
                {
                    DataTable dtResult = cm.GetDataTable(strSql, CommandType.StoredProcedure, p_SoCMT, p_IDKhoaThi);
                    if (dtResult.Rows.Count > 0)
                    {
                        return Convert.ToInt32(dtResult.Rows[0][0]);
                    }
                    return -1;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Asks socmt_exists whether the id and SoCMT pair matches a stored record. The answer
        /// comes back in the output parameter p_Exists, not in a result set. The method returns
        /// true only when that value is exactly 1.
        /// </summary>
        public static bool Exists(int id, string socmt)
        {
            using (ConnectMySQL cm = new ConnectMySQL())
            {
                string strSql = "socmt_exists";
                MySqlParameter p_ID = new MySqlParameter("p_IDThiSinh", id);
                MySqlParameter p_SoCMT = new MySqlParameter("p_SoCMT", socmt);
                MySqlParameter p_Exists = new MySqlParameter("p_Exists", MySqlDbType.Int32);
                p_Exists.Direction = ParameterDirection.Output;
                try
                {
                    cm.ExecuteNonQuery(strSql, CommandType.StoredProcedure, p_ID, p_SoCMT, p_Exists);
                    // The (int) cast unboxes, so it succeeds only if the driver returns an Int32.
                    // DBNull or any other boxed type throws InvalidCastException, which the catch
                    // turns into false with ErrorMsg set.
                    return ((int)p_Exists.Value == 1) ? true : false;
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                    return false;
                }
            }
        }
        #endregion
    }
}
