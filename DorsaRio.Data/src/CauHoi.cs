/*
 * Reads and writes question records through MySQL stored procedures, with each record tied to an
 * ELoaiDeThi value. Every static method creates its own ConnectMySQL in a using block, so the
 * connection object is disposed when the method returns. Each method builds MySqlParameters, with
 * the enum cast to Int32, and runs one named procedure. Reads fill fresh CauHoi objects column by
 * column; Add and Update send every field back, and Add copies the new ID from the database into
 * the object passed in. Exceptions raised inside each try block are caught and turned into a
 * fallback result, and only GetMaxSTT and GetList record the message in the shared static
 * ErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data.MySqlClient;

namespace DorsaRio.Data
{
    public class CauHoi
    {
        #region Property
        private ELoaiDeThi loaiDeThi;
        public ELoaiDeThi LoaiDeThi
        {
            get { return loaiDeThi; }
            set { loaiDeThi = value; }
        }
        private Int32 iD;
        public Int32 ID
        {
            get { return iD; }
            set { iD = value; }
        }
        private Int32 stt;
        public Int32 STT
        {
            get { return stt; }
            set { stt = value; }
        }
        /// <summary>
        /// Raw image bytes exactly as read from or written to the Anh column; null when the record
        /// has none.
        /// </summary>
        private Byte[] anh;
        public Byte[] Anh
        {
            get { return anh; }
            set { anh = value; }
        }
        private Int32 soCauHoi;
        public Int32 SoCauHoi
        {
            get { return soCauHoi; }
            set { soCauHoi = value; }
        }
        private Int32 cauDung;
        public Int32 CauDung
        {
            get { return cauDung; }
            set { cauDung = value; }
        }
        private String ghiChu;
        public String GhiChu
        {
            get { return ghiChu; }
            set { ghiChu = value; }
        }
        /// <summary>
        /// Static, so one message is shared by every instance and every call. A later successful
        /// call does not clear it, so an old message can remain after the error has passed.
        /// </summary>
        private static String errorMsg;
        public static String ErrorMsg
        {
            get { return errorMsg; }
            set { errorMsg = value; }
        }
        /// <summary>
        /// Holds any object a caller wants to attach; none of the database methods here read or
        /// write it.
        /// </summary>
        private object tag = null;
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        #endregion Property
        #region Khoi tao
        /// <summary>
        /// Khoi tao
        /// </summary>
        public CauHoi()
        {
            // The -1 values mark fields that have not been filled from a row. Add replaces ID with
            // the value the procedure returns, so a new object can be filled and passed to Add
            // directly.
            this.LoaiDeThi = ELoaiDeThi.A1;
            this.ID = -1;
            this.STT = -1;
            this.Anh = null;
            this.SoCauHoi = -1;
            this.CauDung = -1;
            this.GhiChu = "";
        }
        #endregion Khoi tao
        #region Method - Override
        /// <summary>
        /// Chuyen thanh chuoi ky tu
        /// </summary>
        /// <returns>Chuoi ky tu</returns>
        public override string ToString()
        {
            // Anything that shows the object through ToString displays its order number; a
            // question with STT 5 prints "5".
            return this.STT.ToString();
        }
        #endregion Method - Override
        #region Method - Static
        /// <summary>
        /// GetMaxSTT
        /// </summary>
        /// <param name="loaidethi">loaidethi</param>
        /// <returns>So</returns>
        public static int GetMaxSTT(ELoaiDeThi loaidethi)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_sttmax";
                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)loaidethi;
                try
                {
                    // Only the first column of the first row is used. If the procedure returns one
                    // row holding 12, the result is 12.
                    DataTable dt = c.GetDataTable(myProc, CommandType.StoredProcedure, MyPar1);
                    if (dt.Rows.Count > 0)
                    {
                        // A NULL in that cell makes Convert.ToInt32 throw, and the catch below
                        // then turns it into 0.
                        return Convert.ToInt32(dt.Rows[0][0]);
                    }
                    return 0;
                }
                catch (Exception ex)
                {
                    // An error also returns 0, like an exam type with no questions; its message
                    // goes into ErrorMsg.
                    ErrorMsg = ex.Message;
                    return 0;
                }
            }
        }
        /// <summary>
        /// Lay cau hoi theo so thu tu
        /// </summary>
        /// <param name="loaidethi">loai de thi</param>
        /// <param name="stt">so thu tu cau hoi</param>
        /// <returns>Cau hoi</returns>
        public static CauHoi Get(ELoaiDeThi loaidethi, Int32 stt)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_get";
                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)loaidethi;
                MySqlParameter MyPar2 = new MySqlParameter("p_STT", stt);
                try
                {
                    // Only the first row is read even if the procedure returns more than one.
                    DataTable dt = c.GetDataTable(myProc, CommandType.StoredProcedure, MyPar1, MyPar2);
                    if (dt.Rows.Count > 0)
                    {
                        DataRow item = dt.Rows[0];
                        CauHoi cauhoi = new CauHoi();
                        // The exam type is taken from the argument, not from the row, so the
                        // object always carries the type that was asked for.
                        cauhoi.LoaiDeThi = loaidethi;
                        cauhoi.ID = Convert.ToInt32(item["ID"]);
                        cauhoi.STT = Convert.ToInt32(item["STT"]);
                        // A question saved without an image keeps Anh null.
                        if (item["Anh"] != DBNull.Value) cauhoi.Anh = (byte[])item["Anh"];
                        cauhoi.SoCauHoi = Convert.ToInt32(item["SoCauHoi"]);
                        cauhoi.CauDung = Convert.ToInt32(item["CauDung"]);
                        cauhoi.GhiChu = item["GhiChu"].ToString();
                        return cauhoi;
                    }
                    // A missing question returns null, and so does an error in the catch below,
                    // which leaves ErrorMsg unchanged. Callers cannot tell the two cases apart.
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Lay danh sach cau hoi
        /// </summary>
        /// <param name="loaidethi">loai de thi</param>
        /// <returns>Danh sach</returns>
        public static List<CauHoi> GetList(ELoaiDeThi loaidethi)
        {
            List<CauHoi> kq = new List<CauHoi>();
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_getlist";
                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)loaidethi;
                try
                {
                    DataTable dt = c.GetDataTable(myProc, CommandType.StoredProcedure, MyPar1);
                    // Rows are added in the order the procedure returns them, and no sorting
                    // happens here.
                    foreach (DataRow item in dt.Rows)
                    {
                        CauHoi cauhoi = new CauHoi();
                        cauhoi.LoaiDeThi = loaidethi;
                        cauhoi.ID = Convert.ToInt32(item["ID"]);
                        cauhoi.STT = Convert.ToInt32(item["STT"]);
                        // As in Get, a NULL image leaves Anh at its constructor default of null.
                        if (item["Anh"] != DBNull.Value) cauhoi.Anh = (byte[])item["Anh"];
                        cauhoi.SoCauHoi = Convert.ToInt32(item["SoCauHoi"]);
                        cauhoi.CauDung = Convert.ToInt32(item["CauDung"]);
                        cauhoi.GhiChu = item["GhiChu"].ToString();
                        kq.Add(cauhoi);
                    }
                }
                catch (Exception ex)
                {
                    ErrorMsg = ex.Message;
                }
            }
            // Never null; an empty list means no questions were found or the read failed, and
            // a failed read leaves its error in ErrorMsg.
            return kq;
        }

        #region Update
        /// <summary>
        /// Them moi
        /// </summary>
        /// <param name="cauhoi">Doi tuong them moi</param>
        /// <returns>True: Them moi thanh cong</returns>
        public static Boolean Add(CauHoi cauhoi)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_add";

                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)cauhoi.LoaiDeThi;

                // p_ID is an output parameter: the procedure supplies the key of the new row, and
                // the caller's value is not sent.
                MySqlParameter MyPar2 = new MySqlParameter("p_ID", MySqlDbType.Int32);
                MyPar2.Direction = ParameterDirection.Output;

                MySqlParameter MyPar3 = new MySqlParameter("p_STT", cauhoi.STT);

                MySqlParameter MyPar5 = new MySqlParameter("p_Anh", cauhoi.Anh);

                MySqlParameter MyPar6 = new MySqlParameter("p_SoCauHoi", cauhoi.SoCauHoi);

                MySqlParameter MyPar7 = new MySqlParameter("p_CauDung", cauhoi.CauDung);

                MySqlParameter MyPar8 = new MySqlParameter("p_GhiChu", cauhoi.GhiChu);

                try
                {
                    // kq is the affected-row count from ExecuteNonQuery, so a call that inserts
                    // nothing returns false without raising an error.
                    Int32 kq = c.ExecuteNonQuery(myProc, CommandType.StoredProcedure, MyPar1, MyPar2, MyPar3, MyPar5, MyPar6, MyPar7, MyPar8);
                    // Copies the new key into the passed object, so the caller can use cauhoi.ID
                    // straight away for Update or Delete.
                    cauhoi.ID = Convert.ToInt32(MyPar2.Value);
                    return kq > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Cap nhat
        /// </summary>
        /// <param name="cauhoi">Doi tuong cap nhat</param>
        /// <returns>True: cap nhat</returns>
        public static Boolean Update(CauHoi cauhoi)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_update";

                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)cauhoi.LoaiDeThi;

                // Here p_ID is an ordinary input that selects the row to change, together with
                // p_LoaiDeThi.
                MySqlParameter MyPar2 = new MySqlParameter("p_ID", cauhoi.ID);

                MySqlParameter MyPar3 = new MySqlParameter("p_STT", cauhoi.STT);

                MySqlParameter MyPar5 = new MySqlParameter("p_Anh", cauhoi.Anh);

                MySqlParameter MyPar6 = new MySqlParameter("p_SoCauHoi", cauhoi.SoCauHoi);

                MySqlParameter MyPar7 = new MySqlParameter("p_CauDung", cauhoi.CauDung);

                MySqlParameter MyPar8 = new MySqlParameter("p_GhiChu", cauhoi.GhiChu);

                try
                {
                    Int32 kq = c.ExecuteNonQuery(myProc, CommandType.StoredProcedure, MyPar1, MyPar2, MyPar3, MyPar5, MyPar6, MyPar7, MyPar8);
                    // Because p_ID is an input in this method, this line writes back the same ID
                    // that was sent.
                    cauhoi.ID = Convert.ToInt32(MyPar2.Value);
                    // False when no row matched the type and ID, or when the procedure left the
                    // row unchanged under the affected-row count. Any exception also gives false.
                    return kq > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="loaidethi">loai de thi</param>
        /// <param name="id">id cau hoi xoa</param>
        /// <returns>True: Xoa thanh cong</returns>
        public static Boolean Delete(ELoaiDeThi loaidethi, Int32 id)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "cauhoi_delete";

                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)loaidethi;

                // Both the exam type and the ID are sent, so the same ID under a different exam
                // type is not deleted.
                MySqlParameter MyPar2 = new MySqlParameter("p_ID", id);

                try
                {
                    Int32 kq = c.ExecuteNonQuery(myProc, CommandType.StoredProcedure, MyPar1, MyPar2);
                    // False covers both a missing row and a failed call; neither case sets
                    // ErrorMsg.
                    return kq > 0;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Ton tai hay chua
        /// </summary>
        /// <param name="loaidethi">loai de thi</param>
        /// <param name="id">id</param>
        /// <param name="stt">stt</param>
        /// <returns>True: Ton tai</returns>
        public static Boolean Exists(ELoaiDeThi loaidethi, Int32 id, Int32 stt)
        {
            using (ConnectMySQL c = new ConnectMySQL())
            {
                const String myProc = "sttcauhoi_exists";

                MySqlParameter MyPar1 = new MySqlParameter("p_LoaiDeThi", MySqlDbType.Int32);
                MyPar1.Value = (Int32)loaidethi;

                // The question's own ID goes to the procedure along with the order number to test,
                // so the result depends on both values.
                MySqlParameter MyPar2 = new MySqlParameter("p_ID", id);

                MySqlParameter MyPar3 = new MySqlParameter("p_STT", stt);

                // The procedure reports its answer only through this output parameter; the return
                // value of ExecuteNonQuery is ignored here.
                MySqlParameter MyPar4 = new MySqlParameter("p_Exists", MySqlDbType.Int32);
                MyPar4.Direction = ParameterDirection.Output;
                try
                {
                    c.ExecuteNonQuery(myProc, CommandType.StoredProcedure, MyPar1, MyPar2, MyPar3, MyPar4);
                    // Only an output of exactly 1 counts as existing; 0 or any other integer
                    // returns false. A NULL or non-Int32 output makes the cast throw and lands in
                    // the catch.
                    return (((Int32)MyPar4.Value) == 1);
                }
                catch (Exception)
                {
                    // A failed check returns true, so any caller that refuses an order number
                    // already in use will also refuse it whenever the check itself cannot run.
                    return true;
                }
            }
        }

        #endregion Update
        #endregion Method - Static
    }
}
