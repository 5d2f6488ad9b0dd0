/*
 * Holds one summarized display row as preformatted strings, including colors, tags, dish quantity
 * with unit, and time. It has no logic, so all formatting happens before assignment.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class SumCrossShowItemVModel
    {
        public string backgroupColor { get; set; }

        public string statusStr { get; set; }

        public string strTags { get; set; }

        public string fontColor { get; set; }

        public string dishName { get; set; }

        public string dishNumWithUnitStr { get; set; }

        public string cookingFontColor { get; set; }

        public string msgFontColor { get; set; }

        public string cookingStr { get; set; }

        public string timeStr { get; set; }
    }
}
