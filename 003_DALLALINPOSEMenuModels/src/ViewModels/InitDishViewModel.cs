using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Dishes to load into an ordering session, with how the session starts.
    /// </summary>
    public class InitDishViewModel
    {
        public List<OrderDishViewModel> DishViewModels { get; set; }
        /// <summary>
        /// 初始会话类型  1:正常初始化 2:等叫 3:重下单
        /// </summary>
        public int InitType { get; set; }

        /// <summary>
        /// 是否重新获取菜品
        /// </summary>
        public bool FetchNewDish { get; set; }
    }
}
