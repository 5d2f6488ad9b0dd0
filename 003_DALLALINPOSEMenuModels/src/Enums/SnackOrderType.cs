namespace DALLALIN.POS.EMenu.Models.Enums
{
    public enum SnackOrderType
    {
        /// <summary>
        /// Zero means no snack order type. The others are fixed codes 1 to 4, with ReturnOrder as
        /// 4.
        /// </summary>
        None = 0,
        /// <summary>
        /// 堂用
        /// </summary>
        Room = 1,
        /// <summary>
        /// 打包
        /// </summary>
        CustomerTake = 2,
        /// <summary>
        /// 送餐上门
        /// </summary>
        Send = 3,
        /// <summary>
        /// 退货
        /// </summary>
        ReturnOrder = 4
    }
}
