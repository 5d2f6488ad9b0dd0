/*
 * Pairs a detail identifier with a decimal quantity; holds no logic.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class PromotionHasGiveQtyDataVModel
    {
        public int DetailId { get; set; }
        public decimal Qty { get; set; }
    }
}
