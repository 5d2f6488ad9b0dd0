/*
 * Serializable record of a member creditor: an integer id, a name and a free-text remark.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    [Serializable]
    public class MemberCreditorModel
    {
        public int MemberCreditorID { get; set; }

        public String CreditorName { get; set; }

        public String Remark { get; set; }
    }
}
