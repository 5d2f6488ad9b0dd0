/*
 * Plain data holder for one display row. Every value, including colors, counts and times, is kept
 * as a preformatted string, so callers format values before assigning them and the class does no
 * conversion.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class SimpleCrossShowItemVModel
    {
        public string fontColor { get; set; }
        public string tableName { get; set; }
        public string backgroupColor { get; set; }
        public string statusStr { get; set; }
        public string remark { get; set; }
        public string dishName { get; set; }
        public string dishNumStr { get; set; }
        public string sendTimeStr { get; set; }
        public string timeStr { get; set; }
        public string cookingStr { get; set; }
        public string cookingFontColor { get; set; }
        public string msgFontColor { get; set; }       
    }
}
