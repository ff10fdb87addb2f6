using System;
using System.Numerics;

namespace DorsaRio.Data
{
	/// <summary>
	/// Số nguyên không dấu lấy từ mảng byte, byte cao nhất đứng đầu.
	/// </summary>
	public class BigIntegerR
	{
		private BigInteger value;

		public BigIntegerR(byte[] bytes)
		{
			byte[] le = new byte[bytes.Length + 1];
			for (int i = 0; i < bytes.Length; ++i)
			{
				le[i] = bytes[bytes.Length - 1 - i];
			}
			value = new BigInteger(le);
		}

		/// <summary>
		/// Chuỗi hex chữ hoa, không có số 0 đứng đầu.
		/// </summary>
		public string ToHexString()
		{
			string hex = value.ToString("X").TrimStart('0');
			return hex == "" ? "0" : hex;
		}
	}
}
