/*
 * Four log categories with explicit values zero to three; Error is default.
 */
namespace DALLALIN.RMS.Common.Log
{
    public enum PrintLogEnum
    {
        Error = 0x00000000,
        Add = 0x00000001,
        Print = 0x00000002,
        Printer = 0x00000003
    }
}
