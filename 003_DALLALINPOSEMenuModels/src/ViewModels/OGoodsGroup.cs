/*
 * Serializable group with a name and type holding a list of OGoodsItem entries, null until
 * assigned.
 */
using System;
using System.Collections.Generic;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class OGoodsGroup
    {
        public string name { get; set; }

        public string type { get; set; }

        public List<OGoodsItem> items { get; set; }
    }
}
