/*
 * Member lookups and member-payment checks against the remote service. Read queries go through
 * GetRomData, and most of them carry the shop organization, while card issuing, payment,
 * verify-code sending and password checks go through PostRomData with useAppResponse off and
 * autoTryAgain on. Lookups by card id or member id run ConvertNullToEmpty on each card and store a
 * DeepCloneByEmit result in ROMDataCache; searches and QuicklySendCard return parsed cards without
 * caching. A blank reply gives null for single results and an empty list for lists.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business.Apis
{
	public class MemberOnlineApi : BaseOnlineApi
	{
		public async Task<MemberCardViewModel> GetMemberInfoByCardId(int cardId, bool allCardStatus = false)
		{
			BusinessRequest businessRequest = new()
			{
				MethodName = "GetMemberInfoByCardId"
			};
			businessRequest.Parameters.Add("cardId", cardId);
			businessRequest.Parameters.Add("allCardStatus", allCardStatus);
			businessRequest.Parameters.Add("brandId", BusinessConsts.BrandId);
			businessRequest.Parameters.Add("organizationId", BusinessConsts.ShopOrg);
			string data = (string)await GetRomData(businessRequest);
			if (!string.IsNullOrWhiteSpace(data))
			{
				MemberCardViewModel memberCard = JsonConvert.DeserializeObject<MemberCardViewModel>(data);
				// ConvertNullToEmpty runs only when the JSON did not parse to null.
				if (memberCard != null)
				{
					memberCard.ConvertNullToEmpty();
				}
				// Caching comes after ConvertNullToEmpty, so DeepCloneByEmit sees the card in its
				// normalized state.
				ROMDataCache.SetMemberCard(memberCard.DeepCloneByEmit());
				return memberCard;
			}
			return null;
		}

		public async Task<string> RMSPayResuest(string data)
		{
			BusinessRequest businessRequest = new()
			{
				MethodName = "PayApi"
			};
			businessRequest.Parameters.Add("baseParam", data);
			// The reply is handed back raw; a blank or whitespace reply becomes null, so callers
			// have only one empty case to test.
			string returnData = (string)await PostRomData(businessRequest, -1, useAppResponse: false, autoTryAgain: true);
			if (!string.IsNullOrWhiteSpace(returnData))
			{
				return returnData;
			}
			return null;
		}

		public async Task<MemberCardViewModel> QuicklySendCard(string mobile, int userId)
		{
			BusinessRequest businessRequest = new()
			{
				MethodName = "QuicklySendCard"
			};
			businessRequest.Parameters.Add("mobile", mobile);
			businessRequest.Parameters.Add("userId", userId);
			businessRequest.Parameters.Add("brandId", BusinessConsts.BrandId);
			// Unlike the lookup by card id, the issued card is neither normalized nor cached here.
			string data = (string)await PostRomData(businessRequest, useAppResponse: false, autoTryAgain: true);
			if (!string.IsNullOrWhiteSpace(data))
			{
				MemberCardViewModel memberCard = JsonConvert.DeserializeObject<MemberCardViewModel>(data);
				return memberCard;
			}
			return null;
		}

		public async Task<List<MemberCardViewModel>> ExactFindMember(string query, bool allCardStatus, int maxCount)
		{
			BusinessRequest businessRequest = new();
			businessRequest.MethodName = "ExactFindMember";
			businessRequest.Parameters.Add("query", query);
			businessRequest.Parameters.Add("allCardStatus", allCardStatus);
			businessRequest.Parameters.Add("maxCount", maxCount);
			businessRequest.Parameters.Add("brandId", BusinessConsts.BrandId);
			businessRequest.Parameters.Add("organizationId", BusinessConsts.ShopOrg);
			string data = (string)await GetRomData(businessRequest);
			if (!string.IsNullOrWhiteSpace(data))
			{
				return JsonConvert.DeserializeObject<List<MemberCardViewModel>>(data);
			}
			return new List<MemberCardViewModel>();
		}

		public async Task<List<MemberCardViewModel>> FindMembers(string query, bool allCardStatus, int maxCount)
		{
			BusinessRequest businessRequest = new BusinessRequest();
			// The server method is GetMemberInfo; ExactFindMember sends the same parameters and
			// differs only in the method name.
			businessRequest.MethodName = "GetMemberInfo";
			businessRequest.Parameters.Add("query", query);
			businessRequest.Parameters.Add("allCardStatus", allCardStatus);
			businessRequest.Parameters.Add("maxCount", maxCount);
			businessRequest.Parameters.Add("brandId", BaseOnlineApi.BrandId);
			businessRequest.Parameters.Add("organizationId", BaseOnlineApi.ShopOrg);
			string data = (string)await GetRomData(businessRequest);
			if (!string.IsNullOrWhiteSpace(data))
			{
				return JsonConvert.DeserializeObject<List<MemberCardViewModel>>(data);
			}
			return new List<MemberCardViewModel>();
		}

		public async Task<List<MemberCardViewModel>> GetMemberCardsByMemberId(int memberId)
		{
			// A memberId of 0 or below returns an empty list without calling the service.
			if (memberId < 1)
			{
				return new List<MemberCardViewModel>();
			}
			BusinessRequest businessRequest = new BusinessRequest();
			businessRequest.MethodName = "GetMemberInfoByMemberId";
			businessRequest.Parameters.Add("memberId", memberId);
			businessRequest.Parameters.Add("brandId", BaseOnlineApi.BrandId);
			businessRequest.Parameters.Add("organizationId", BusinessConsts.ShopOrg);
			string data = (string)await GetRomData(businessRequest);
			if (!string.IsNullOrWhiteSpace(data))
			{
				List<MemberCardViewModel> list = JsonConvert.DeserializeObject<List<MemberCardViewModel>>(data);
				// Each card is normalized before caching, matching GetMemberInfoByCardId.
				list.ForEach(o =>
				{
					o.ConvertNullToEmpty();
					ROMDataCache.SetMemberCard(o.DeepCloneByEmit());
				});
				return list;
			}
			return new List<MemberCardViewModel>();
		}

		/// <summary>
		/// Not async: the PostRomData task is returned as is, so the caller must await it to
		/// observe its outcome, and the reply body is discarded.
		/// </summary>
		public Task SendConsumePayVerifyCode(int cardId, string mobile, long consumptionId, decimal payAmount)
		{
			BusinessRequest businessRequest = new BusinessRequest();
			businessRequest.MethodName = "SendConsumePayVerifyCode";
			businessRequest.Parameters.Add("cardId", cardId);
			businessRequest.Parameters.Add("mobile", mobile);
			businessRequest.Parameters.Add("consumptionId", consumptionId);
			businessRequest.Parameters.Add("payAmount", payAmount.ToString());
			// flag comes from CommonUtil.GuidToLongID and is sent both as a parameter and inside
			// the signed string.
			long flag = CommonUtil.GuidToLongID();
			// The signed text is cardId, mobile, consumptionId, the amount passed through
			// ToFixedStr with 2, flag and BusinessConsts.ShopKey, joined with no separators and
			// then MD5-hashed; the shop key is not sent as a parameter. Changing the field order
			// or formatting changes the hash.
			string signData = cardId.ToString() + mobile + consumptionId + DecimalExtend.ToFixedStr(payAmount, 2) + flag + BusinessConsts.ShopKey;
			signData = SecurityUtil.ConvertToMD5(signData);
			businessRequest.Parameters.Add("flag", flag.ToString());
			businessRequest.Parameters.Add("signData", signData);
			return PostRomData(businessRequest, -1, useAppResponse: false, autoTryAgain: true);
		}

		public async Task<bool> ValidConsumePayCode(string mobile, string code)
		{
			// A blank mobile or code short-circuits to false with no request sent.
			if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(mobile))
			{
				return false;
			}
			BusinessRequest businessRequest = new();
			businessRequest.MethodName = "ValidConsumePayCode";
			businessRequest.Parameters.Add("mobile", mobile);
			businessRequest.Parameters.Add("code", code);
			string data = (string)await GetRomData(businessRequest);
			// Only a reply exactly equal to the literal returns true; any other text, including a
			// difference in case, returns false.
			if (!string.IsNullOrWhiteSpace(data) && data == "sucess")
			{
				return true;
			}
			return false;
		}

		public async Task<bool> VerifyCardPass(int cardId, string password)
		{
			BusinessRequest businessRequest = new BusinessRequest();
			businessRequest.MethodName = "VerifyCardPass";
			businessRequest.Parameters.Add("cardId", cardId);
			businessRequest.Parameters.Add("password", password);
			// Compared case-insensitively with "true"; a null, blank or any other reply gives
			// false.
			return string.Equals((string)await PostRomData(businessRequest, -1, useAppResponse: false, autoTryAgain: true), "true", StringComparison.OrdinalIgnoreCase);
		}

		public async Task<MemberDishAndTicketModel> GetDishesAndTicketsByMemberId(int memberId, long consumptionId, bool isAllData = false)
		{
			BusinessRequest businessRequest = new();
			businessRequest.MethodName = "GetDishesAndTicketsByMemberId";
			businessRequest.Parameters.Add("memberId", memberId);
			businessRequest.Parameters.Add("isAllData", isAllData);
			businessRequest.Parameters.Add("consumptionId", consumptionId);
			businessRequest.Parameters.Add("organizationId", BusinessConsts.ShopOrg);
			string data = (string)await GetRomData(businessRequest);
			if (!string.IsNullOrWhiteSpace(data))
			{
				// A blank reply returns null rather than an empty model, so callers must
				// null-check.
				return JsonConvert.DeserializeObject<MemberDishAndTicketModel>(data);
			}
			return null;
		}
	}
}
