/*
 * Supplies one fixed setting: LORRATECTimeOut always returns 20, with no unit given.
 */
namespace VelviNix
{
    internal static class ConfigHelper
    {
        public static int LORRATECTimeOut => 20;
    }
}
