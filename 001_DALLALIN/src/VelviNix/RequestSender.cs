/*
 * Signs outgoing parameters, posts them as JSON and checks the reply. Send turns an ApiParam into
 * a sorted map and adds an RSA signature under "sign". It then serialises and posts the map,
 * deserialises the reply into T and optionally throws on business failure. Finally it re-reads the
 * reply as a loose dictionary and verifies its AES-based signature through Signer.CheckSign.
 * SendNoSign posts a prepared body and maps listed HTTP status codes to a synthetic success reply,
 * with no signature work.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using DALLALIN.RMS.Common.Extends;
using Newtonsoft.Json;
using VelviNix.Tool;
using DALLALIN.RMS.Common.Helpers;
using App.Crypto;

namespace VelviNix
{
    public class RequestSender
    {
        /// <summary>
        /// When true, Send throws VelviNixException for replies whose BusinessSuccessful is false,
        /// before any signature check runs; when false, such replies go on to the signature step
        /// and are returned.
        /// </summary>
        private bool _forceErrorOnBusinessFailed = false;
        public RequestSender(bool forceErrorOnBusinessFailed)
        {
            this._forceErrorOnBusinessFailed = forceErrorOnBusinessFailed;
        }

        public async Task<T> Send<T>(string url, string privateKey, string aesKey, ApiParam param) where T : ApiResponse, new()
        {
            VelviNixApi.LogInfo($"准备发起支付:{url}");
            var body = string.Empty;
            try
            {
                // Failures while building or signing the body are logged and rethrown unchanged,
                // so nothing is posted.
                body = ToJsonString(BuildRequest(privateKey, param));
            }
            catch (Exception ex)
            {
                VelviNixApi.LogInfo($"构造body异常:{ex.ToString()}");
                throw;
            }

            VelviNixApi.LogInfo($"准备发起支付:{url},body：{body}");
            var jsonStr = await FlurlHelper.PostAsync(url, body);

            var response = JsonConvert.DeserializeObject<T>(jsonStr);

            if (this._forceErrorOnBusinessFailed && !response.BusinessSuccessful) {

                throw new VelviNixException(string.Format("调用第三方接口失败，状态码：{0}，状态信息：{1}，业务码:{2}，业务信息:{3}",
                    response.resp_code, response.resp_msg, response.result_code, response.result_msg));
            }

            // The reply is parsed a second time as a plain dictionary so that every field,
            // including ones T does not map, feeds the signature check.
            Dictionary<string, object> keyValues = JsonConvert.DeserializeObject<Dictionary<string, object>>(jsonStr);
            CheckSign(keyValues, aesKey);
            return response;
        }

        public async Task<T> SendNoSign<T>(string url, string privateKey, string aesKey, string body, List<HttpStatusCode> successCodes) where T : ApiResponse, new()
        {
            VelviNixApi.LogInfo($"准备发起请求:{url},body：{body}");
            var (jsonStr, httpStatusCode) = await FlurlHelper.PostWithStatusCodeAsync(url, body);

            VelviNixApi.LogInfo($"当前的HttpStatusCode：{httpStatusCode}");
            // A listed status code skips parsing: the caller gets a new T whose resp_code and
            // result_code are "0", and the body is ignored; any other code deserialises the body
            // as is.
            if (successCodes.Contains(httpStatusCode))
            {
                return new T { resp_code = "0", result_code = "0" };
            }
            return JsonConvert.DeserializeObject<T>(jsonStr);

        }

        private static string ToJsonString(SortedDictionary<string, string> b)
        {
            // A null or empty map yields an empty string rather than "{}".
            if (b == null || b.Count == 0)
            {
                return string.Empty;
            }

            // Each key and value is escaped as a JSON string literal in the map's sorted order,
            // with null values becoming ""; {amt:"5", sign:"x"} yields {"amt":"5","sign":"x"}.
            return "{" + b.Select(c => string.Format("{0}:{1}", JsonConvert.ToString(c.Key), JsonConvert.ToString(c.Value ?? ""))).JoinString(",") + "}";
        }

        private void CheckSign(Dictionary<string, object> keyValues, string key)
        {
            // Verification only happens when both codes are "0"; any other reply returns without
            // checking. Indexing throws KeyNotFoundException if either code field is absent.
            if (keyValues["resp_code"].ToString() == "0" && keyValues["result_code"].ToString() == "0")
            {
                var sortedDictionary = new SortedDictionary<string, string>();

                foreach (string str in keyValues.Keys)
                {
                    object obj = keyValues[str];
                    if (obj == null)
                    {
                        sortedDictionary.Add(str, null);
                    }
                    else if (obj.GetType() == typeof(DateTime))
                    {
                        // Newtonsoft's default settings can parse date-like strings into DateTime,
                        // so such values are turned back into text through ToDateTimeString before
                        // the signed string is built.
                        sortedDictionary.Add(str, ((DateTime)obj).ToDateTimeString());
                    }
                    else
                    {
                        sortedDictionary.Add(str, obj.ToString());
                    }
                }
                if (!sortedDictionary.ContainsKey("sign"))
                {
                    throw new ArgumentException(string.Format("缺少参数{0}", "sign"));
                }

                // Keys to drop are gathered first because removing from a SortedDictionary while
                // enumerating it throws. Neither sign nor BusinessSuccessful takes part in the
                // signed string, and neither does any field that is null or empty.
                List<string> keys = new List<string>();
                keys.Add("sign");
                keys.Add("BusinessSuccessful");
                foreach (string number in sortedDictionary.Keys)
                {
                    if (sortedDictionary[number] == null || string.IsNullOrEmpty((string)sortedDictionary[number]))
                    {
                        keys.Add(number);
                    }
                }

                this.RemoveKeys(sortedDictionary, keys.ToArray());
                // The sign value is read from the original dictionary, since it has just been
                // removed from the sorted copy.
                Signer.CheckSign(sortedDictionary, key, (string)keyValues["sign"].ToString());
                return;
            }
        }

        private static SortedDictionary<string, string> BuildRequest(string privateKey, ApiParam param)
        {
            // The signature covers the parameters before "sign" is added, so it never signs
            // itself; Add throws if the params already hold a "sign" key.
            SortedDictionary<string, string> sortedDictionary = param.ToSortedParams();
            string signStr = Signer.RSASign(sortedDictionary, privateKey);
            sortedDictionary.Add("sign", signStr);
            return sortedDictionary;
        }

        private void RemoveKeys(SortedDictionary<string, string> b, params string[] keys)
        {
            if (keys == null || keys.Length == 0)
            {
                return;
            }

            for (int i = 0; i < keys.Length; i++)
            {
                string key = keys[i];
                // Names not present are skipped, so duplicates or absent keys in the list are
                // harmless.
                if (b.ContainsKey(key))
                {
                    b.Remove(key);
                    continue;
                }
            }
        }
    }
}
