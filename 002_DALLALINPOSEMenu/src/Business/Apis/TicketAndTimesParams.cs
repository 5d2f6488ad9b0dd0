/*
 * Carries a ticket id paired with a count of consume times.
 */
namespace DALLALIN.POS.EMenu.Business.Apis;

public class TicketAndTimesParams
{
    public uint TicketId { get; set; }
    public int ConsumeTimes { get; set; }
}
