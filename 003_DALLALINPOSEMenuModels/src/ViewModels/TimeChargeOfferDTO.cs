/*
 * Bundles one time-charge offer view with its list of detail views.
 */
using System.Collections.Generic;


namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class TimeChargeOfferDTO
    {
        public TimeChargeOfferInfoView Offer { get; set; }
        public List<TimeChargeOfferDetailsInfoView> Details { get; set; }
    }
}
