using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.PadApiRequests;
/// <summary>
/// One request can open several tables at once through diningTableIds, all sharing one guest count,
/// waiter and timespan.
/// </summary>
public class OpenTableRequest
{
    /// <summary>
    /// 开台桌位ID
    /// </summary>
    public List<int> diningTableIds { get; set; }
    /// <summary>
    /// 客数
    /// </summary>
    public int peopleNum { get; set; }
    /// <summary>
    /// 备注
    /// </summary>
    public string diningRemark { get; set; }
    /// <summary>
    /// 开台人，服务员
    /// </summary>
    public int waiter { get; set; }
    /// <summary>
    /// 开台时段ID
    /// </summary>
    public int businessTimespanId { get; set; }
    /// <summary>
    /// 授权人
    /// </summary>
    public int authorizer { get; set; }
    /// <summary>
    /// 桌卡ID
    /// </summary>
    public string tableCardNo { get; set; }
    /// <summary>
    /// Creator id, sent separately from waiter and authorizer.
    /// </summary>
    public int createBy { get; set; }
    
    /// <summary>
    /// 限时收费规则id
    /// </summary>
    public int timerChargeId { get; set; }
}
