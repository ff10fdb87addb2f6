using System.Data;

namespace MySql.Data.MySqlClient
{
	public class ConnectMySQL : System.IDisposable
	{
		public static string ConnectionString ="";
		MySqlConnection cnn;
	
		private bool disposed=false;
	
		public ConnectMySQL()
		{
			cnn = new MySqlConnection(ConnectionString);
			try
			{
				cnn.Open();
				cnn.Close();
			}
			catch(System.Exception)
			{
			}
		}
		public static bool CheckNetwork(string connectionString)
		{
			MySqlConnection cnn= new MySqlConnection(connectionString);
			try
			{
				cnn.Open();
				cnn.Close();
				return true;
			}
			catch(System.Exception)
			{
				return false;
			}
		}

		public MySqlDataReader CreateDataReader(string sql, CommandType type = System.Data.CommandType.Text, params MySqlParameter[] pars)
		{
			using (MySqlCommand cmd = cnn.CreateCommand())
			{
				cmd.CommandType = type;
				cmd.CommandText = sql;
				cmd.Parameters.AddRange(pars);
				MySqlDataReader dr = cmd.ExecuteReader(System.Data.CommandBehavior.SingleResult);
				cmd.Parameters.Clear();
				return dr;
			}
		}
		public void Close()
		{
			if(cnn.State == System.Data.ConnectionState.Open)
				cnn.Close();
		}
		public void Open()
		{
			if(cnn.State == System.Data.ConnectionState.Closed)
				cnn.Open();
		}
		/// <summary>
		/// Lấy DataTable
		/// </summary>
		public DataTable GetDataTable(string sql, CommandType type = System.Data.CommandType.Text, params MySqlParameter[] pars)
		{
			DataTable table = new DataTable();
			using (MySqlCommand comm = cnn.CreateCommand())
			{
				comm.CommandType = type;
				comm.CommandText = sql;
				comm.Parameters.AddRange(pars);
				using (MySqlDataAdapter adapter = new MySqlDataAdapter(comm))
				{
					adapter.Fill(table);
				}
				comm.Parameters.Clear();
			}

			return table;
		}
		/// <summary>
		/// Lấy DataSet
		/// </summary>
		public DataSet GetDataSet(out MySqlDataAdapter adapter,string sql, CommandType type )
		{
			DataSet dataSet = new DataSet();
			MySqlCommand comm = cnn.CreateCommand();
			comm.CommandType = type;
			comm.CommandText = sql;

			adapter = new MySqlDataAdapter(comm);
			adapter.Fill(dataSet);
			return dataSet;
		}
	
		public object ExecuteScalar(string sql, CommandType type = System.Data.CommandType.Text, params MySqlParameter[] pars)
		{
			Open();
			object oj;
			using (MySqlCommand comm = cnn.CreateCommand())
			{
				comm.CommandType = type;
				comm.CommandText = sql;
				comm.Parameters.AddRange(pars);
				oj = comm.ExecuteScalar();
				comm.Parameters.Clear();
			}
			Close();
			return oj;
		}
		public int ExecuteNonQuery(string sql, CommandType type = System.Data.CommandType.Text, params MySqlParameter[] pars)
		{
			int iRowEffect = 0;
			Open();
			 using (MySqlCommand comm = cnn.CreateCommand())
              {
                  comm.CommandType = type;
                  comm.CommandText = sql;
                  comm.Parameters.AddRange(pars);
                  iRowEffect = comm.ExecuteNonQuery();
                  comm.Parameters.Clear();
              }
			Close();
			return iRowEffect;
		}

		#region Implementing IDispose interface
  
		//Implementing Dispose method from the IDispose interface
		public void Dispose()
		{
			Dispose(true);
			
			//Calling this method to take the ObJect out of
			//        the finalization queue to prevent finalization code
			//         for this object from executing second time.
			System.GC.SuppressFinalize(this);
			
		}
  
		//Dispose method with specifies whether the managed and unmanaged 
		// resources should be release or only unmanaged resources should be 
		// released. 
		protected virtual void Dispose(bool disposing)
		{
			//Checking to see if Dispose has already been called.
			if(!this.disposed)
			{
				//If disposing equals true, dispose all managed
				// and unmanaged resources.
				if(disposing)
				{
					//Dispose managed resources.
					if(cnn != null)
					{
						cnn.Dispose();
						cnn=null;
					}
				}
			}
			this.disposed = true;
		}
		~ConnectMySQL() 
		{
			Dispose(false);	
		}
		#endregion
	}

}
