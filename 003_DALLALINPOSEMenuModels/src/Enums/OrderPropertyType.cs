using Newtonsoft.Json;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 订单属性类型
    /// </summary>
    public enum OrderPropertyType
    {
        /// <summary>
        /// 正餐
        /// </summary>
        Normal = 1,
        /// <summary>
        /// 快餐
        /// </summary>
        Snack = 3
    }
}
