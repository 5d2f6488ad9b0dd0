/*
 * Fetches ticket payment models from the remote service, either for a member, by a list of ticket
 * ids or by a consume number, and deserializes the JSON reply. Each fetched model is also stored
 * in ROMDataCache through SetTicket. The cache receives DeepCloneByEmit's result, not the object
 * returned to the caller. GetTickPaymentModel builds on the list method to fetch a single id.
 */
using Newtonsoft.Json;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business.Apis;

public class TicketOnlineApi : BaseOnlineApi
{
    /// <summary>
    /// 获取会员 usable 的票，不管此店支持不支持
    /// </summary>
    /// <param name="memberId"></param>
    /// <param name="consumptionId"></param>
    /// <returns></returns>
    public async Task<List<TickPaymentModel>> GetVerifyTicketsByMemberId(uint memberId,long consumptionId)
    {
        List<TickPaymentModel> rlist = new List<TickPaymentModel>();
        // A member id of zero returns an empty list without contacting the service.
        if (memberId == 0)
        {
            return rlist;
        }
        BusinessRequest businessRequest = new BusinessRequest();
        businessRequest.MethodName = "GetVerifyTicketsByMemberId";
        businessRequest.Parameters.Add("memberId", memberId);
        businessRequest.Parameters.Add("consumptionId", consumptionId);
        // The organisation id is read from BusinessConsts at call time.
        businessRequest.Parameters.Add("orgId", BusinessConsts.ShopOrg);
        var actionResult = (string)await PostRomData(businessRequest);
        if (!string.IsNullOrWhiteSpace(actionResult))
        {
            var ret = JsonConvert.DeserializeObject<List<TickPaymentModel>>(actionResult);
            ret.ForEach(o =>
            {
                // The cache gets DeepCloneByEmit's result, while the returned list holds the
                // deserialized objects themselves.
                ROMDataCache.SetTicket(o.DeepCloneByEmit());
            });
            rlist.AddRange(ret);
        }

        return rlist;
    }

    /// <summary>
    /// 获取票支付信息
    /// </summary>
    /// <param name="ticketIds"></param>
    /// <returns></returns>
    public async Task<List<TickPaymentModel>> GetTickPaymentModels(List<uint> ticketIds)
    {
        List<TickPaymentModel> rlist = new List<TickPaymentModel>();
        // Null or empty ids return an empty list with no request. This list methods return a fresh
        // list in every case, never null.
        if (ticketIds == null || ticketIds.Count == 0)
        {
            return rlist;
        }

        BusinessRequest businessRequest = new BusinessRequest();
        businessRequest.MethodName = "GetTickPaymentModel";
        businessRequest.Parameters.Add("ticketIds",ticketIds);
        var actionResult = (string)await PostRomData(businessRequest);
        if (!string.IsNullOrWhiteSpace(actionResult))
        {
            var ret = JsonConvert.DeserializeObject<List<TickPaymentModel>>(actionResult);
            ret.ForEach(o =>
            {
                ROMDataCache.SetTicket(o.DeepCloneByEmit());
            });
            rlist.AddRange(ret);
        }

        return rlist;
    }

    /// <summary>
    /// 获取票支付信息
    /// </summary>
    /// <param name="consumeNo"></param>
    /// <returns></returns>
    public async Task<TickPaymentModel> GetTickPaymentModelByConsumeNo(string consumeNo)
    {
        BusinessRequest businessRequest = new BusinessRequest();
        businessRequest.MethodName = "GetTickPaymentModelByConsumeNo";
        businessRequest.Parameters.Add("consumeNo", consumeNo);
        // Unlike the list methods, this uses a GET request. It returns null when the reply is
        // blank.
        var actionResult = (string)await GetRomData(businessRequest);
        if (!string.IsNullOrWhiteSpace(actionResult))
        {
            var ret = JsonConvert.DeserializeObject<TickPaymentModel>(actionResult);
            ROMDataCache.SetTicket(ret.DeepCloneByEmit());
            return ret;
        }

        return null;
    }

    /// <summary>
    /// 获取票支付信息
    /// </summary>
    /// <param name="ticketId"></param>
    /// <returns></returns>
    public async Task<TickPaymentModel> GetTickPaymentModel(uint ticketId)
    {
        List<TickPaymentModel> models = await GetTickPaymentModels(new List<uint>() { ticketId});
        // Returns null unless the reply holds exactly one model for the requested id. For example,
        // asking for 7 and getting no models, two models, or one model with id 8 all yield null.
        if (models==null || models.Count != 1 || models[0].TicketId != ticketId)
        {
            return null;
        }

        return models[0];
    }

}
