/*
 * Three states numbered 1 to 3; zero, the default, matches none.
 */
namespace DALLALIN.POS.EMenu.Models.Enums
{
    public enum SaleStatusType
    {
        UnSold = 1,
        Sold,
        UnMade,
    }
}
