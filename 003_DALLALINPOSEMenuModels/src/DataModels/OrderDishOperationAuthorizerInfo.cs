/*
 * Records one authorized operation on an order dish line: its type, the operator and authorizer
 * ids, the time, a reason id, and decimal amount, before and after values.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OrderDishOperationAuthorizerInfo : BaseTableInfo
{
    public long OperationAuthorizerId { get; set; }

    public int OperationType { get; set; }

    public int Operator { get; set; }

    public int Authorizer { get; set; }

    public DateTime AuthorizeTime { get; set; }

    public int StatusCode { get; set; }

    public int OperationReasonId { get; set; }

    public decimal OperationAmount { get; set; }

    /// <summary>
    /// OperationBeforeValue, OperationAfterValue and OperationAmount are stored independently;
    /// nothing here derives one of them from the other two.
    /// </summary>
    public decimal OperationBeforeValue { get; set; }

    public decimal OperationAfterValue { get; set; }

    public long OrderDishId { get; set; }
}
