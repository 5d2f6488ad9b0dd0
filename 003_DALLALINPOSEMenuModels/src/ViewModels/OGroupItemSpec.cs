/*
 * Serializable name and value string pair for a group item spec.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class OGroupItemSpec
    {
        public string name { get; set; }

        public string value { get; set; }    
    }
}
