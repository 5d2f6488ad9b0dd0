/*
 * Serializable activity record: long id, name, category id kept as a string, and a decimal amount.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class OActivity
    {
        public long id { get; set; }

        public string name { get; set; }

        public string categoryId { get; set; }

        public decimal amount { get; set; }
    }
}
