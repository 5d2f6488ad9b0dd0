/*
 * Ties one OlOrderId to one DiningTableId, with audit and sync fields. Each instance holds a
 * single table id, so an order that uses several tables needs several instances.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OlBookTableInfo : BaseTableInfo
{
    public int BookTableId { get; set; }

    public int OlOrderId { get; set; }

    public int DiningTableId { get; set; }

    public int CreatedOrg { get; set; }

    public int CreatedBy { get; set; }

    public DateTime CreatedOn { get; set; }

    public int ModifiedBy { get; set; }

    public DateTime ModifiedOn { get; set; }

    public int StatusCode { get; set; }

    public int SyncStatus { get; set; }
}
