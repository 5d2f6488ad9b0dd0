/*
 * A two-state switch: None is 0, Yes is 1.
 */
namespace DALLALIN.POS.EMenu.Models.Enums
{
    /// <summary>
    /// 厨打分单列表的打印商品分组类型
    /// </summary>
    public enum PrintDishGroupTypeList
    {
        None = 0,
        Yes
    }

}
