/*
 * Shared MySQL access for business classes: a static connection string, loaded from the saved
 * settings file, feeds helpers that each open a fresh connection per call and dispose it when the
 * call ends. InitConnectionString must run before any helper. The helpers read ConnectionString at
 * call time, and it starts out empty.
 */
using System.Data;
using System.Data.Common;
using MySqlConnector;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.RMS.Common;
using DCommon = DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business;

public abstract class BaseBusiness
{
    /// <summary>
    /// Static, so one value is shared by every derived class and instance; a new value affects only
    /// later calls.
    /// </summary>
    public static string ConnectionString = string.Empty;
    /// <summary>
    /// 初始化数据连接字段
    /// </summary>
    public static async Task InitConnectionString()
    {
        ConnectionString = await GetSqlConnectionString();
    }

    /// <summary>
    /// 获取SQL连接字符串
    /// </summary>
    public static Task<string> GetSqlConnectionString()
    {
        return DALLALIN.POS.EMenu.Client.Data.DbConnectHelper.GetSettingConnectionString();
    }

    /// <summary>
    /// 返回查询结果
    /// </summary>
    protected async Task<object> ExecuteScalarAsync(string sql)
    {
        using (MySqlConnection connection = new MySqlConnection(ConnectionString))
        {
            await connection.OpenAsync();
            using (MySqlCommand cmd = new MySqlCommand(sql, connection))
            {
                return (await cmd.ExecuteScalarAsync()).ToStr();
            }
        }
    }

    /// <summary>
    /// 返回指定查询的DataTable
    /// </summary>
    /// <param name="sql">SQL语句</param>
    /// <returns>DataTable</returns>
    protected async Task<DataTable> ExecuteTableAsync(string sql)
    {
        using (MySqlConnection connection = new MySqlConnection(ConnectionString))
        {
            await connection.OpenAsync();
            using (MySqlCommand cmd = new MySqlCommand(sql, connection))
            {
                using (MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    da.Fill(ds);
                    // Only the first result set is returned, so the SQL must produce at least one;
                    // Tables[0] on a DataSet with no tables throws.
                    return ds.Tables[0];
                }
            }
        }
    }
}
