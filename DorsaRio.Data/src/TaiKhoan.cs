/*
 * Represents an account record and moves it to and from MySQL through stored procedures run by
 * ConnectMySQL. Each static method opens its own ConnectMySQL in a using block, so the connection
 * is disposed when the method returns. Reads fill a DataTable and copy the IDTaiKhoan,
 * TenTaiKhoan, Role and Password columns into new instances; writes send the same fields as p_
 * parameters. Database errors inside each try block are caught and turned into a null, empty,
 * false or 0 result. Get, GetList and the two-argument Exists also store the error text in the
 * shared ErrorMsg.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MySql.Data.MySqlClient;
using System.Data;
using System.Security.Cryptography;


namespace DorsaRio.Data
{
	public class TaiKhoan
	{
		public string IDTaiKhoan { get; set; }
		public string TenTaiKhoan { get; set; }

		public ERole Role { get; set; }
        public string Password { get; set; }
		public string EncryptPassword { get; set; }
        /// <summary>
        /// Static, so one value is shared by every caller; it is never reset on success, so read it
        /// only right after a call reports failure.
        /// </summary>
        static private string _ErrorMsg; 
		public static string ErrorMsg 
        {
            get { return _ErrorMsg; }
            set { _ErrorMsg = value; } 
        }

		/// <summary>
		/// Maps each Role to a fixed bit mask; a Role outside the four cases gives 0, which grants
		/// no permission.
		/// </summary>
		public int PValue
		{
			get
			{
				int iPermission = 0;
				switch (Role)
				{
					case ERole.Guest:
						iPermission = 4203666;
						break;
					case ERole.Manager:
						iPermission = 4222390;
						break;
					case ERole.Admin:
						iPermission = 29884415;
						break;
					case ERole.SuperAdmin:
						iPermission = 33554431;
						break;
				}
				return iPermission;
			}
		}
		

		public TaiKhoan()
		{
			IDTaiKhoan = "";
			TenTaiKhoan = "";
			
			Role = ERole.Guest;

		}
		public override string ToString()
		{
			return IDTaiKhoan;
		}

        /// <summary>
        /// True only when every bit of p is also set in PValue, so a p that combines several flags
        /// needs all of them, and a p of 0 always passes.
        /// </summary>
        public bool HasPermisson(EPermission p)
        {
            return ((this.PValue & (int) p) == (int)p);
        }

        /// <summary>
        /// Upper-cases both inputs before hashing "ID:PASSWORD", so ids or passwords that differ
        /// only in letter case give the same result; a null id or password throws on ToUpper.
        /// </summary>
        public static string GetEncryptPassword(string id, string password)
        {
            byte[] hashedPwd = new byte[20];
            SHA1 sha = new SHA1CryptoServiceProvider();
            byte[] hash = sha.ComputeHash(System.Text.Encoding.ASCII.GetBytes(id.ToUpper() + ":" + password.ToUpper()));
            // Copies the 20-byte SHA-1 digest in reverse order, e.g. hash[0] lands in
            // hashedPwd[19], before it is turned into a hex string.
            for (int i = 0; i < 20; ++i)
            {
                hashedPwd[19 - i] = hash[i];
            }
            BigIntegerR cryptedPwd = new BigIntegerR(hashedPwd);
            sha.Clear();
            return cryptedPwd.ToHexString();
        }

		/// <summary>
		/// Returns null both when no row matches and on an error, and ErrorMsg tells the two apart;
		/// only the first row is read, and the stored hash goes to EncryptPassword while Password
		/// stays null.
		/// </summary>
		public static TaiKhoan Get(string id)
		{
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_get";
                MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", id);
                
				try
				{
					DataTable dt = conn.GetDataTable(SpName, CommandType.StoredProcedure, pID);
					if (dt.Rows.Count > 0)
					{
						TaiKhoan tk = new TaiKhoan();
						tk.IDTaiKhoan = dt.Rows[0]["IDTaiKhoan"].ToString();
						tk.TenTaiKhoan = dt.Rows[0]["TenTaiKhoan"].ToString();
						tk.Role = (ERole)Convert.ToInt32(dt.Rows[0]["Role"]);
						tk.EncryptPassword = dt.Rows[0]["Password"].ToString();
						return tk;
					}
					else
					{
						ErrorMsg = "Không tìm thấy thông tin tài khoản.";
						return null;
					}
				}
				catch (Exception ex)
				{
					ErrorMsg = "Thông tin tài khoản lỗi: " + ex.Message;
					return null;
				}
				
			}
		}

		public static List<TaiKhoan> GetList()
		{
			List<TaiKhoan> list = new List<TaiKhoan>();

			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_getlist";
				try
				{
					// An empty parameter array runs the procedure with no arguments.
					DataTable dt = conn.GetDataTable(SpName, CommandType.StoredProcedure,  new MySqlParameter[]{});
					foreach (DataRow dr in dt.Rows)
					{
						TaiKhoan tk = new TaiKhoan();
						tk.IDTaiKhoan = dr["IDTaiKhoan"].ToString();
						tk.TenTaiKhoan = dr["TenTaiKhoan"].ToString();
						tk.Role = (ERole)Convert.ToInt32(dr["Role"]);
						tk.EncryptPassword =dr["Password"].ToString();
						list.Add(tk);
					}
					return list;
				}
				catch (Exception ex)
				{
					// Rows added before the failure stay in the returned list, so a non-empty
					// result does not prove the whole read finished.
					ErrorMsg = ex.Message;
					return list;
				}
			}
		}

		public static bool Add(TaiKhoan taikhoan)
		{
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_add";
				MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", taikhoan.IDTaiKhoan);
				MySqlParameter pTen = new MySqlParameter("p_TenTaiKhoan", taikhoan.TenTaiKhoan);
				// Role is sent as its integer value, the same form that Get and GetList convert
				// back with Convert.ToInt32.
				MySqlParameter pRole = new MySqlParameter("p_Role", (int)taikhoan.Role);
                MySqlParameter pEncryptPassword = new MySqlParameter("p_Password", taikhoan.EncryptPassword);
				try
				{
					int result = conn.ExecuteNonQuery(SpName, CommandType.StoredProcedure, pID, pTen, pRole, pEncryptPassword);
					// A database error and a call that affects no row both give false, and neither
					// sets ErrorMsg.
					return result > 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
		public static bool Update(TaiKhoan taikhoan)
		{
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_update";
				MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", taikhoan.IDTaiKhoan);
				MySqlParameter pTen = new MySqlParameter("p_TenTaiKhoan", taikhoan.TenTaiKhoan);
				MySqlParameter pRole = new MySqlParameter("p_Role", taikhoan.Role);
				MySqlParameter pEncryptPassword = new MySqlParameter("p_Password", taikhoan.EncryptPassword);
				try
				{
					int result = conn.ExecuteNonQuery(SpName, CommandType.StoredProcedure, pID, pTen, pRole, pEncryptPassword);
					return result > 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}
		public static bool Delete(string id)
		{
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_delete";
				MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", id);
				try
				{
					int result = conn.ExecuteNonQuery(SpName, CommandType.StoredProcedure, pID);
					return result > 0;
				}
				catch (Exception)
				{
					return false;
				}
			}
		}

		public static bool Exists(string id)
		{
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_exists";
				MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", id);
				MySqlParameter pExists = new MySqlParameter("p_Exists", MySqlDbType.Int32);
				pExists.Direction = System.Data.ParameterDirection.Output;
				try
				{
					int result = conn.ExecuteNonQuery(SpName, CommandType.StoredProcedure, pID, pExists);
					// The answer comes only from the output parameter p_Exists, which is read
					// after the procedure runs; the row count in result is not used.
					return ((int)pExists.Value == 1);
				}
				catch (Exception)
				{
                    return true;
				}
			}
		}


        /// <summary>
        /// Kiểm tra tài khoản
        /// </summary>
        /// <returns>0: Sai tài khoản, sai mật khẩu<br/> trả về Role của tài khoản nếu tài khoản đúng</returns>
		public static int Exists(string id, string password)
		{
			// Returns the procedure's p_Exists output, which the summary describes as 0 or the
			// account's Role; errors give 0 and set ErrorMsg.
			using (ConnectMySQL conn = new ConnectMySQL())
			{
				string SpName = @"taikhoan_valid";
				MySqlParameter pID = new MySqlParameter("p_IDTaiKhoan", id);
                // The password is hashed here, outside the try block, so a null id or password
                // throws to the caller instead of returning 0.
                MySqlParameter pPassword = new MySqlParameter("p_Password", GetEncryptPassword(id, password));
				MySqlParameter pExists = new MySqlParameter("p_Exists", MySqlDbType.Int32);
				pExists.Direction = System.Data.ParameterDirection.Output;
				try
				{
					conn.ExecuteNonQuery(SpName, CommandType.StoredProcedure, pID, pPassword, pExists);
					return (int)pExists.Value;
				}
				catch (Exception ex)
				{
                    ErrorMsg = ex.Message;
					return 0;
				}
			}
		}
    }
}
