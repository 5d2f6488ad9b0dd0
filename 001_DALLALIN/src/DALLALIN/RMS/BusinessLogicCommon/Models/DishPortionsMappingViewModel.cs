/*
 * One unit option of a dish; ToDishPriceModel carries only PortionsId and PortionsName into
 * quotes.
 */
namespace DALLALIN.RMS.BusinessLogicCommon.Models;

/// <summary>
/// 菜品的一个规格
/// </summary>
public class DishPortionsMappingViewModel
{
    public bool IsDefault { get; set; }
    public int PortionsId { get; set; }
    public string PortionsSerial { get; set; }
    public string PortionsName { get; set; }
    public decimal SortIndex { get; set; }
}
