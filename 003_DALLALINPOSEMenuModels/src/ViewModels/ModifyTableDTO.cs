/*
 * Carries the inputs for changing an order's table: order id, head count, user, business time,
 * table card number, remark, main-table flag and timer charge id.
 */
namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class ModifyTableDTO
    {
        public long orderId { get; set; }

        public int peopleNum { get; set; }

        public int userId { get; set; }

        public int businessTimeId { get; set; }

        public string tableCardNo { get; set; }

        public string diningRemark { get; set; }

        //主台-新餐上台
        public bool IsMainTable { get; set; }

        public int timerChargeId { get; set; }
    }
}
