/*
 * Holds one pairing of a dish id with a dish-portion id, along with several price variants, a sort
 * position and a status. Nothing here derives Price from PriceMultiple or from the other prices;
 * each value is read back exactly as it was set.
 */
namespace DALLALIN.POS.EMenu.Models.DataModels;

public class DishPortionsMappingInfo : BaseTableInfo
{
    public int DishPortionsMappingId { get; set; }

    public int DishId { get; set; }

    public int DishPortionsId { get; set; }

    public decimal PriceMultiple { get; set; }

    public decimal Price { get; set; }

    public int PricePattern { get; set; }

    /// <summary>
    /// IsDefault and HasFormula are int rather than bool, so any integer can be stored, and this
    /// class tests neither of them.
    /// </summary>
    public int IsDefault { get; set; }

    public decimal SortIndex { get; set; }

    public int HasFormula { get; set; }

    public decimal VipPrice { get; set; }

    public decimal VipPrice1 { get; set; }

    public decimal VipPrice2 { get; set; }

    public decimal Price1 { get; set; }

    public decimal Price2 { get; set; }

    public decimal EstimatedCost { get; set; }

    public int StatusCode { get; set; }
}
