/*
 * Holds two counts: a decimal dish count, which allows fractions, and an integer ticket count.
 */
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.POS.EMenu.Models.Enums;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class MemberDishAndTicketModel
    {
        public decimal DishCount { get; set; }

        public int TicketCount { get; set; }
    }
}
