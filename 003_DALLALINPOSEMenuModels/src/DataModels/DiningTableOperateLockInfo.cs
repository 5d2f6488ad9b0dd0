/*
 * A plain record of a lock on a whole bill: where it came from (source, IP, MAC, session), who
 * holds it (operator, user), when it was taken, and a LockOrderStatus value. It holds no logic,
 * and unset fields keep their type defaults.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class DiningTableOperateLockInfo : BaseTableInfo
{
    /// <summary>
    /// lockId
    /// </summary>
    public string LockId { get; set; }

    public long WholeBillId { get; set; }

    public int LockSource { get; set; }

    public DateTime LockTime { get; set; }

    public string LockIp { get; set; }

    public string LockMac { get; set; }

    public string LockSessionId { get; set; }

    public int LockOrderStatus { get; set; }

    public int LockOperator { get; set; }

    /// <summary>
    /// pad登录用户
    /// </summary>
    public int LockUser { get; set; }
}
