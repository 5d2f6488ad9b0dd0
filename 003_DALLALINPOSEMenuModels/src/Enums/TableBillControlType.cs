/*
 * Two values, POS 1 and Kit 2; zero matches neither.
 */
using DALLALIN.RMS.Common;



namespace DALLALIN.POS.EMenu.Models.Enums
{
    public enum TableBillControlType
    {
        POS = 1,
        Kit = 2,
    }
}
