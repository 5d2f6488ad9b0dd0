/*
 * Serializable name and value string pair for a group item attribute.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class OGroupItemAttribute
    {
        public string name { get; set; }

        public string value { get; set; }
    }
}
