namespace DALLALIN.POS.EMenu.Models.DataModels;
/// <summary>
/// 基础表结构信息，所有表都应该继承此类
/// </summary>
public abstract class BaseTableInfo
{
}
