/*
 * A lock request for a whole bill. UnlockOther is true unless it is set otherwise.
 */
namespace DALLALIN.POS.EMenu.Models.PadApiRequests;
using DALLALIN.POS.EMenu.Models.Enums;
/// <summary>
/// 锁台请求实体
/// </summary>
public class LockTableRequest
{
    public long WholeBillId { get; set; }
    public LockOrderStatusType StatusType { get; set; }
    public bool UnlockOther { get; set; } = true;
}
