/*
 * Holds one configuration entry as a string key, a string value and a remark, without parsing the
 * value.
 */
namespace DALLALIN.POS.EMenu.Models.DataModels;

public class SystemConfigInfo : BaseTableInfo
{
    public string Key { get; set; }

    public string Value { get; set; }

    public string Remark { get; set; }
}
