/*
 * Pairs a print way type with the content to print; marked serializable.
 */
using DALLALIN.POS.EMenu.Models.Enums;
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class LocalPrintReturnResult
    {
        public KitPrintWayType Type { get; set; }

        public string PrintContent { get; set; }
    }
}
