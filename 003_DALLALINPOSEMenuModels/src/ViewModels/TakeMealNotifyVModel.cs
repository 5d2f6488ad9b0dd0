/*
 * Defines two plain data holders. One carries a dish, its type, quantity, unit and an order or
 * table name; the other carries a serial number, a voice-play flag and text, and an id.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 取餐通知推送vm
    /// </summary>
    public class TakeMealCrossViewModel
    {
        public int DishId { get; set; }
        public int DishTypeId { get; set; }

        public decimal DishNum { get; set; }

        public string TakeNumberOrderTableName { get; set; }

        public string DishName { get; set; }
        public string UnitName { get; set; }
    }


    /// <summary>
    /// 取餐叫号Vm
    /// </summary>
    public class TakeMealSerialViewModel
    {
        public string Serial { get; set; }
        public bool IsPlayVoice { get; set; }

        public string PlayVoiceText { get; set; }

        public int Id { get; set; }
    }

}
