/*
 * Two coupon calls over PostRomData: CouponPrepare sends a code with encrypted data, and
 * CouponConsume sends a code with group, consumption, verify token, encrypted codes and a count.
 * Both post with useAppResponse off and autoTryAgain on, deserialize the JSON reply into a nested
 * GrouponViewModel model, and return null when the reply is blank.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.ViewModels;

namespace DALLALIN.POS.EMenu.Business.Apis
{
	public class GrouponPayOnlineApi : BaseOnlineApi
	{
		public async Task<GrouponViewModel.CouponPrepareModel> CouponPrepare(string code, string encryptedData, int thirdPaymentType)
		{
			BusinessRequest businessRequest = new();
			businessRequest.MethodName = "CouponPrepare";
			businessRequest.Parameters.Add("code", code);
			businessRequest.Parameters.Add("encryptedData", encryptedData);
			businessRequest.Parameters.Add("thirdPaymentType", thirdPaymentType);
			string data = (string)await PostRomData(businessRequest, useAppResponse: false, autoTryAgain: true);
			if (!string.IsNullOrWhiteSpace(data))
			{
				return JsonConvert.DeserializeObject<GrouponViewModel.CouponPrepareModel>(data);
			}
			return null;
		}

		public async Task<GrouponViewModel.CouponConsumeResultViewModel> CouponConsume(string code, int groupId, long consumptionId, string verifyToken, string encryptedCodes, int thirdPaymentType, int count = 1)
		{
			BusinessRequest businessRequest = new();
			businessRequest.MethodName = "CouponConsume";
			businessRequest.Parameters.Add("code", code);
			businessRequest.Parameters.Add("groupId", groupId);
			businessRequest.Parameters.Add("consumptionId", consumptionId);
			// count defaults to 1 when the caller omits it and is sent unchecked, so zero or
			// negative values reach the server.
			businessRequest.Parameters.Add("count", count);
			businessRequest.Parameters.Add("verifyToken", verifyToken);
			businessRequest.Parameters.Add("encryptedCodes", encryptedCodes);
			businessRequest.Parameters.Add("thirdPaymentType", thirdPaymentType);
			string data = (string)await PostRomData(businessRequest, useAppResponse: false, autoTryAgain: true);
			if (!string.IsNullOrWhiteSpace(data))
			{
				return JsonConvert.DeserializeObject<GrouponViewModel.CouponConsumeResultViewModel>(data);
			}
			return null;
		}
	}
}
