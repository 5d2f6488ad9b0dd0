/*
 * Fetches credit customers and their creditors from the remote service through PostRomData, parses
 * each JSON reply and, for every record, stores the result of DeepCloneByEmit in ROMDataCache
 * before returning the parsed object. Single-record lookups return null on a blank reply while the
 * two list methods return an empty list, so only the single-record results need a null check.
 */
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;
using Newtonsoft.Json;
using Flurl.Http;

namespace DALLALIN.POS.EMenu.Business.Apis
{
	public class CreditOnlineApi : BaseOnlineApi
	{
		public async Task<CreditCustomerModel> GetCreditCustomerById(int creditCustomerId, int isMember)
		{
            BusinessRequest businessRequest = new BusinessRequest
            {
                MethodName = "GetCreditCustomerById"
            };
            businessRequest.Parameters.Add("creditCustomerId", creditCustomerId);
			businessRequest.Parameters.Add("isMember", isMember);
            string data = (string)await PostRomData(businessRequest, -1, false, true);
            if (!string.IsNullOrWhiteSpace(data))
            {
                CreditCustomerModel source = JsonConvert.DeserializeObject<CreditCustomerModel>(data);
				// The cache receives the DeepCloneByEmit result, not the instance handed back to
				// the caller.
				ROMDataCache.SetCreditCustomer(source.DeepCloneByEmit());
				return source;
            }
            return null;
        }

		public async Task<MemberCreditorModel> GetCreditorInfo(int creditorId, int isMember)
		{
            BusinessRequest businessRequest = new BusinessRequest
            {
                MethodName = "GetCreditorInfo"
            };
			businessRequest.Parameters.Add("creditorId", creditorId);
			businessRequest.Parameters.Add("isMember", isMember);
            string data = (string)await PostRomData(businessRequest, -1, false, true);
            if (!string.IsNullOrWhiteSpace(data))
            {
                MemberCreditorModel source = JsonConvert.DeserializeObject<MemberCreditorModel>(data);
				// isMember is passed to the cache along with the record, as GetCreditorInfoList
				// does with its converted flag.
				ROMDataCache.SetCrditCustomerUser(source.DeepCloneByEmit(), isMember);
				return source;
            }
            return null;
        }

        public async Task<List<CreditCustomerModel>> FindCreditCustomers(string query, int pageIndex, int pageSize)
        {
            BusinessRequest businessRequest = new BusinessRequest
            {
                MethodName = "FindCreditCustomers"
            };
            // query, pageIndex and pageSize go to the server unchanged; no range check happens
            // here, so zero or negative values reach the service as given.
            businessRequest.Parameters.Add("query", query);
			businessRequest.Parameters.Add("pageIndex", pageIndex);
			businessRequest.Parameters.Add("pageSize", pageSize);
            string data = (string)await PostRomData(businessRequest, -1, false, true);
            if (!string.IsNullOrWhiteSpace(data))
            {
				List<CreditCustomerModel> list = JsonConvert.DeserializeObject<List<CreditCustomerModel>>(data);
				// Every customer in the page is cached one by one; an empty JSON array caches
				// nothing and returns an empty list.
				list.ForEach(o => ROMDataCache.SetCreditCustomer(o.DeepCloneByEmit()));
				return list;
            }
			// A blank reply yields an empty list, never null.
			return new List<CreditCustomerModel>();
        }

		public async Task<List<MemberCreditorModel>> GetCreditorInfoList(int memberId, bool isMember)
		{
            BusinessRequest businessRequest = new BusinessRequest
            {
                MethodName = "GetCreditorInfoList"
            };
            businessRequest.Parameters.Add("memberId", memberId);
			// The bool is sent as 1 or 0, the same int form GetCreditorInfo takes directly; true
			// becomes 1 for both the request and the cache call below.
			businessRequest.Parameters.Add("isMember", isMember ? 1 : 0);
            string data = (string)await PostRomData(businessRequest, -1, false, true);
            if (!string.IsNullOrWhiteSpace(data))
            {
                List<MemberCreditorModel> list = JsonConvert.DeserializeObject<List<MemberCreditorModel>>(data);
				list.ForEach(o => ROMDataCache.SetCrditCustomerUser(o.DeepCloneByEmit(), isMember? 1: 0));
				return list;
            }
			return new List<MemberCreditorModel>();
        }
	}
}
