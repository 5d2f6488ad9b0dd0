/*
 * Links one order dish line to one request, with the request's name, price, counts and an
 * extension item. IsManual is derived from RequestId rather than stored.
 */
namespace DALLALIN.POS.EMenu.Models.DataModels;

public class OrderDishRequestMappingInfo : BaseTableInfo
{
    public long MappingId { get; set; }

    public long OrderDishId { get; set; }

    public int RequestId { get; set; }

    public string RequestName { get; set; }

    public decimal RequestPrice { get; set; }

    public decimal RequestNum { get; set; }

    public decimal ReturnRequestNum { get; set; }

    public int StatusCode { get; set; }

    public long ExtendItemId { get; set; }

    public int ExtendItemType { get; set; }

    /// <summary>
    /// Computed on each read, so it follows later changes to RequestId. For example, RequestId 0,
    /// the value on a new instance, gives true, and RequestId 5 gives false.
    /// </summary>
    public bool IsManual => RequestId <= 0;

    public decimal DishNumMultiple { get; set; }

    public decimal RequestPriceAmount { get; set; }

    /// <summary>
    /// A new instance starts with Discount 100 and RequestNumOriginal 1, while the other decimals
    /// start at 0, unless the caller overwrites them.
    /// </summary>
    public decimal Discount { get; set; } = new decimal(100);


    public decimal RequestNumOriginal { get; set; } = decimal.One;

}
