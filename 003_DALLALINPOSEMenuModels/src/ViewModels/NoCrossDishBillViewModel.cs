/*
 * Shapes a dish bill as a header with shop, business date, operator and total count, plus lines of
 * name, quantity and unit. TotalNum is set on its own and is not summed from Dishes here.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class NoCrossDishBillViewModel
    {
        public string ShopName { get; set; }

        public DateTime BusinessDate { get; set; }

        public string Operator { get; set; }

        //总份数
        public decimal TotalNum { get; set; }

        public List<NoCrossDishBillDishItemViewModel> Dishes { get; set; }
    }

    public class NoCrossDishBillDishItemViewModel
    {
        public string Name { get; set; }

        public decimal Num { get; set; }

        public string Unit { get; set; }
    }
}
