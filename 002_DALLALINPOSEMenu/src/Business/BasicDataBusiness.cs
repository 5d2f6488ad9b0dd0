/*
 * Reads server addresses and system settings from the local database. An IP list and a port stored
 * in `dictionary_data` are combined into http base URLs. `GetWebApiUrl` probes each URL
 * concurrently and returns one that answered. `GetSystemConfigs` turns every `system_config` row
 * into a key/value setting.
 */
using System.Data;
using DALLALIN.POS.EMenu.Business.Apis;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business
{
    public class BasicDataBusiness : BaseBusiness
    {
        public async Task<List<string>> GetWebApiUrls()
        {


            // The IPs are stored as one '|'-separated value. A missing or blank value, or a blank
            // port, yields an empty list instead of an exception.
            var ipSql = "SELECT data_value FROM `dictionary_data` WHERE data_key='ServiceIPListKey'";
            var ips = (await this.ExecuteScalarAsync(ipSql).ConfigureAwait(false)).ToStr();
            if (string.IsNullOrWhiteSpace(ips))
            {
                return new List<string>();
            }

            var portSql = "SELECT data_value FROM `dictionary_data` WHERE data_key='WebAPIPortKey'";
            var port = (await this.ExecuteScalarAsync(portSql).ConfigureAwait(false)).ToStr();
            if (string.IsNullOrWhiteSpace(port))
            {
                return new List<string>();
            }
            var ipArray = ips.Split("|", StringSplitOptions.RemoveEmptyEntries);
            var urls = new List<string>();
            foreach (var ip in ipArray)
            {
                urls.Add($"http://{ip}:{port}");
            }

            return urls;

        }

        public async Task<string> GetWebApiUrl()
        {
            var urls = await GetWebApiUrls();
            var testTasks = new List<Task>();
            var res = string.Empty;
            var testUrls = new List<string>();
            foreach (var url in urls)
            {
                // The host:port pairs are collected only for the error message below.
                var uri = new Uri(url);
                testUrls.Add($"{uri.Host}:{uri.Port}");
                // `StartNew` with an async lambda returns a nested task. `Unwrap` lets `WhenAll`
                // wait for each probe to finish, not merely to start.
                var testTask = Task.Factory.StartNew(async state =>
                {
                    var isOk = await PosPadApi.CheckApiIsOk(state.ToStr(), 2);
                    if (isOk)
                    {
                        // Every successful probe overwrites `res`, so with several reachable
                        // servers the returned URL is whichever succeeded last.
                        res = state.ToStr();
                    }
                }, url);
                testTasks.Add(testTask.Unwrap());
            }
            await Task.WhenAll(testTasks);
           
            // This is reached when there were no URLs or none responded. The `MessageException`
            // lists the host:port pairs that were tried.
            if (res.IsNullOrWhiteSpace())
            {
                throw new MessageException($"无法连接到服务器[{string.Join(",", testUrls)}]，请检查服务是否正常启动！");
            }
            return res;
        }

        public async Task<List<SystemConfigInfo>> GetSystemConfigs()
        {
            try
            {
                var sql = "SELECT * FROM system_config";
                var dt = await ExecuteTableAsync(sql);

                var list = new List<SystemConfigInfo>();
                foreach (DataRow dr in dt.Rows)
                {
                    // Each row must have "key" and "value" columns. `Remark` is always empty here.
                    list.Add(new SystemConfigInfo()
                    {
                        Key = dr["key"].ToStr(),
                        Value = dr["value"].ToStr(),
                        Remark = string.Empty
                    });
                }

                return list;
            }
            catch
            {
                throw;
            }
        }
    }
}
