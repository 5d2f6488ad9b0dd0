/*
 * Carries one operation-log entry: who acted, who authorized it, the bill concerned, a detail text
 * and the business date.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class OperationLogViewModelNew
    {
        public int Operator { get; set; }

        public string OperationDetail { get; set; }

        public int BillId { get; set; }

        public string BillSerial { get; set; }

        public int Authorizer { get; set; }

        public DateTime BusinessDate { get; set; }
    }

   
}
