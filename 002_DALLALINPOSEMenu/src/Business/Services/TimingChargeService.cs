/*
 * Prices a table's timed stay from its timer records and the cached time-charge offers, producing
 * a list of charge items and their total. The constructor does all the work. It takes the offers
 * from ConfigDataCache and sorts the timers by start. It stops early on the ignore-time threshold,
 * on a per-time table with no offer ids, or on no timers; otherwise it sums the minutes and calls
 * BeginCalcutlate. BeginCalcutlate picks an offer for each timer, splitting timers whose offer ids
 * hold seven comma-separated weekday entries into per-day segments, and hands each span to
 * CalculateFixOfferAmt. That method builds first-time, service-fee and time-range, ladder or
 * package items, applies the manual discount and amount cap, and appends them to
 * ChargeAmountItems, which RealAmount sums and MergeChargeAmountItems joins.
 */
using Newtonsoft.Json;
using DALLALIN.POS.EMenu.Models.DataModels;
using DALLALIN.POS.EMenu.Models.Enums;
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.Common;

namespace DALLALIN.POS.EMenu.Business.Services
{
    /// <summary>
    /// Results are computed only in the constructor; setting ConsumptionAmount, TableType, Offers
    /// or OrderTimers later does not rebuild ChargeAmountItems, RealAmount or TotalMinutes.
    /// </summary>
    public class TimingChargeService
    {
        /// <summary>
        /// 全台账单
        /// </summary>
        public decimal ConsumptionAmount { get; set; }
        /// <summary>
        /// 桌位计费方式
        /// </summary>
        public DiningTableTypeInfoView TableType { get; set; }
        /// <summary>
        /// 全部优惠券
        /// </summary>
        public List<TimeChargeOfferDTO> Offers { get; set; }
        /// <summary>
        /// 开台记录
        /// </summary>
        public List<DiningOrderTimerInfo> OrderTimers { get; set; }
        /// <summary>
        /// 合并金额项目
        /// </summary>
        public List<ITimingChargeItem> MergeChargeAmountItems
        { 
            // Rebuilt on every read by walking ChargeAmountItems in order with one pending item:
            // each item either folds into the pending one or pushes it out and becomes pending
            // itself. Example: 10:00–10:30 and 10:30–11:00 under the same detail at 18 each yield
            // one 10:00–11:00 item of 36 before and after discount. Because RealAmount is summed
            // too, the merged list totals the same as RealAmount.
            get 
            {
                List<ITimingChargeItem> items = [];
                ITimingChargeItem tempItem = null;
                foreach (var item in ChargeAmountItems)
                {
                    if (tempItem != null)
                    {
                        // Adjacent items are merged only when they share the same offer detail and
                        // touch exactly, with the end of one equal to the start of the next. Items
                        // with no detail, such as first-hour, service fee and package items, are
                        // never merged. The sums go into a copy of the item's own class (hence
                        // dynamic), so ChargeAmountItems keep their amounts.
                        if(tempItem.OfferDetail != null && item.OfferDetail != null
                            && item.OfferDetail.TimeChargeOfferDetailsId == tempItem.OfferDetail.TimeChargeOfferDetailsId
                            && tempItem.EndTime == item.BeginTime
                            )
                        {
                            tempItem = ObjectCopyUtil.DeepCloneByEmit((dynamic)tempItem);
                            tempItem.EndTime = item.EndTime;
                            tempItem.AmountOfAfterDiscounted += item.AmountOfAfterDiscounted;
                            tempItem.AmountOfBeforeDiscount += item.AmountOfBeforeDiscount;
                            tempItem.DiscountAmount += item.DiscountAmount;
                            tempItem.RealAmount += item.RealAmount;                            
                        }
                        else
                        {
                            items.Add(tempItem);
                            tempItem = item;
                        }                        
                    }
                    else
                    {
                        tempItem = item;
                    }
                }
                // The last pending item is flushed here; an empty ChargeAmountItems yields an
                // empty list.
                if(tempItem != null)
                {
                    items.Add(tempItem);
                }
                return items;
            }
        }
        /// <summary>
        /// 计费明细
        /// </summary>
        public List<ITimingChargeItem> ChargeAmountItems { get; private set; } = [];
        /// <param name="consumptionAmount">全台账单</param>
        /// <param name="tableType">桌位计费方式</param>
        /// <param name="orderTimers">开台记录</param>
        public TimingChargeService(decimal consumptionAmount, DiningTableTypeInfoView tableType, List<DiningOrderTimerInfo> orderTimers)
        {
            // Every return below leaves ChargeAmountItems empty and TotalMinutes at 0, so
            // RealAmount reads 0.
            ConsumptionAmount = consumptionAmount;
            TableType = tableType;
            // Every offer lookup below searches this list by TimeChargeOfferId; an id with no
            // match adds no charge for that span.
            Offers = ConfigDataCache.TimeChargeOffers;
            // Timers are sorted by start time.
            OrderTimers = orderTimers?.OrderBy(o => o.BeginTime).ToList();
            // 全台忽略折扣不生效
            if (TableType.EnableIgnoreTime == 1 && ConsumptionAmount >= TableType.IgnoreTimeAmount)
            {
                // Example: with EnableIgnoreTime 1 and IgnoreTimeAmount 200, a bill of 200 or more
                // gets no time charge at all.
                return;
            }
            // 未开出优惠券等零金额订单，并按次收费
            if ((OrderTimers == null || OrderTimers.All(t => string.IsNullOrWhiteSpace(t.TimeChargeOfferId))) && TableType.TimeChargeType == 0)
            {
                // All is true for an empty list, so an empty or null timer list on a table with
                // TimeChargeType 0 also ends here.
                return;
            }
            if (OrderTimers == null || OrderTimers.Count == 0)
            {
                return;
            }
            // TotalMinutes comes from the raw timers before any day splitting or offer rules, so
            // it also counts minutes that end up uncharged.
            TotalMinutes = GetTotalMinutes();
            BeginCalcutlate();
        }
        /// <summary>
        /// The timer's own offer ids, or without them the table's.
        /// </summary>
        private string OfferIdsOf(DiningOrderTimerInfo timer) => string.IsNullOrWhiteSpace(timer.TimeChargeOfferId) ? TableType.TimeChargeOfferId : timer.TimeChargeOfferId;

        /// <summary>
        /// Walks the sorted timers once; each timer is priced either per weekday (a comma in its
        /// offer ids) or with a single offer, and every priced span goes through
        /// CalculateFixOfferAmt, which appends to ChargeAmountItems, so item order follows timer
        /// order.
        /// </summary>
        private void BeginCalcutlate()
        {           
            foreach (DiningOrderTimerInfo orderTime in OrderTimers)
            {
                // The comma test uses the timer's ids or else the table's, so a timer without its
                // own ids inherits the table's weekday list.
                if ((OfferIdsOf(orderTime) ?? "").Contains(','))
                {
                    //分割周几的记录
                    var divideItems = new List<DiningOrderTimerInfo>();
                    {
                        // Formatting to yyyy-MM-dd HH:mm and parsing back drops seconds, so pieces
                        // start and end on whole minutes apart from the 23:59:59 day ends.
                        DateTime endTime = DateTime.Parse(orderTime.EndTime.ToString("yyyy-MM-dd HH:mm")),
                        beginTime = DateTime.Parse(orderTime.BeginTime.ToString("yyyy-MM-dd HH:mm"));
                        // Cuts the span at each midnight. Example: 22:00 to 02:30 the next day
                        // gives 22:00–23:59:59 and 00:00–02:30; a span inside one day gives one
                        // piece, and equal begin and end give none.
                        while (beginTime < endTime)
                        {
                            var maxEndTime = new DateTime(beginTime.Year, beginTime.Month, beginTime.Day, 23, 59, 59);
                            if (endTime <= maxEndTime)
                            {
                                var model = ObjectCopyUtil.DeepCloneByEmit(orderTime);
                                model.BeginTime = beginTime;
                                model.EndTime = endTime;
                                divideItems.Add(model);
                                beginTime = endTime;
                            }
                            else
                            {
                                var model = ObjectCopyUtil.DeepCloneByEmit(orderTime);
                                model.BeginTime = beginTime;
                                model.EndTime = maxEndTime;
                                divideItems.Add(model);
                                beginTime = maxEndTime.AddSeconds(1);
                            }
                        }
                    }                    
                    //合并周几相同的记录                    
                    Dictionary<long, List<DiningOrderTimerInfo>> dictTimers = divideItems
                        .GroupBy(g => g.DiningOrderTimerId)
                        .ToDictionary(k => k.Key, v => v.ToList());
                    // The pieces were grouped by timer id above so the weekday merge runs per
                    // timer; this list collects the merged segments that are priced below.
                    List<DiningOrderTimerInfo> mergeOptTimers = [];
                    foreach (long key in dictTimers.Keys)
                    {
                        List<DiningOrderTimerInfo> timers = dictTimers[key];
                        // Starts at 0 for each group, so the first piece whose day maps to a
                        // found, nonzero offer id opens a segment.
                        int lastOfferId = 0;
                        foreach (var timer in timers)
                        {
                            string optIds = OfferIdsOf(timer);
                            var arr = String.IsNullOrWhiteSpace(optIds) ? [] : optIds.Trim().Split(',', StringSplitOptions.RemoveEmptyEntries);
                            // Each piece must carry exactly seven ids, one per weekday; otherwise
                            // the whole method returns, so this timer and all later ones stay
                            // uncharged while earlier timers keep their items.
                            if (arr == null || arr.Length != 7)
                            {
                                return;
                            }
                            // The trimmed list is stored on the piece so the pricing loop below
                            // can split it again without the table fallback.
                            timer.TimeChargeOfferId = optIds.Trim();

                            // ToDayOfWeekIndex makes the list Monday-first. Example: with
                            // 1,1,1,1,2,2,3 a piece starting on a Saturday takes index 5, offer 2.
                            var dayOfferId = arr[ToDayOfWeekIndex(timer.BeginTime.DayOfWeek)].ToInt();
                            var offer = Offers.Find(m => m.Offer.TimeChargeOfferId == dayOfferId);
                            // A day whose offer is not in Offers is left out of mergeOptTimers and
                            // so gets no charge; lastOfferId keeps its previous value.
                            if (offer == null)
                            {
                                continue;
                            }
                            // lastOfferId holds the previous day's offer id: a day with another offer starts
                            // a new segment, the same offer extends the stay.
                            if (dayOfferId != lastOfferId)
                            {
                                lastOfferId = dayOfferId;
                                mergeOptTimers.Add(timer);
                                continue;
                            }
                            // Extending keeps the segment's begin time, so the pricing loop reads
                            // the same weekday offer. Example: Friday 20:00 to Sunday 01:00 with
                            // Friday and Saturday on offer 2 and Sunday on 3 gives Friday
                            // 20:00–Saturday 23:59:59 under 2 and Sunday 00:00–01:00 under 3.
                            var lastTimer = mergeOptTimers.Last();
                            if (lastTimer.DiningOrderTimerId == timer.DiningOrderTimerId)
                            {
                                lastTimer.EndTime = timer.EndTime;
                            }
                            else
                            {
                                mergeOptTimers.Add(timer);
                            }
                        }
                    }
                    //根据周几进行取优惠
                    foreach (var timer in mergeOptTimers)
                    {
                        // Each merged segment is priced separately, so LimitMinTime, free time and
                        // LimitMaxAmount apply per segment, while the first-time charge is created
                        // once overall.
                        var arr = timer.TimeChargeOfferId.Split(',', StringSplitOptions.RemoveEmptyEntries);
                        var dayOfferId = arr[ToDayOfWeekIndex(timer.BeginTime.DayOfWeek)].ToInt();
                        var offer = Offers.Find(m => m.Offer.TimeChargeOfferId == dayOfferId);
                        CalculateFixOfferAmt(offer, timer);
                    }
                }
                else
                {
                    // A single offer id; a blank or missing id converts to 0, which triggers the
                    // table fallback below.
                    int offerId = (orderTime.TimeChargeOfferId ?? "").ToInt(0);
                    // 如果订单没有折扣优惠券，就取台位的优惠券
                    if (offerId == 0 && !string.IsNullOrEmpty(TableType.TimeChargeOfferId))
                    {
                        // Takes the first comma-separated entry of the table's ids.
                        offerId = TableType.TimeChargeOfferId.Split(',', StringSplitOptions.RemoveEmptyEntries)[0].ToInt();
                    }
                    // If no offer matches, CalculateFixOfferAmt adds nothing for this timer.
                    var offer = Offers.Find(o => o.Offer.TimeChargeOfferId == offerId);
                    CalculateFixOfferAmt(offer, orderTime);
                }
            }    
        }
        /// <summary>
        /// 计算优惠
        /// </summary>
        /// <param name="offer"></param>
        /// <param name="orderTime"></param>
        private void CalculateFixOfferAmt(TimeChargeOfferDTO offer, DiningOrderTimerInfo orderTime)
        {
            // Prices one timer or weekday segment with one offer: items collect in offertAmtItems
            // in the order first-time, service fee, main charge, are then rewritten for the manual
            // discount and the cap, and only then appended to ChargeAmountItems. A null offer adds
            // nothing.
            if (offer == null)
            {
                return;
            }
            List<ITimingChargeItem> temAmountItems = [];
            List<ITimingChargeItem> offertAmtItems = [];
            // Seconds are dropped here too, so a segment ending 23:59:59 counts only up to 23:59.
            DateTime beginTime = DateTime.Parse(orderTime.BeginTime.ToString("yyyy-MM-dd HH:mm"))
                , endTime = DateTime.Parse(orderTime.EndTime.ToString("yyyy-MM-dd HH:mm"));
            var minutes = (int)(endTime - beginTime).TotalMinutes;
            // At or under LimitMinTime nothing is charged, not even first-time or service fee.
            // Example: LimitMinTime 10 and an 8-minute stay add no items.
            if (minutes <= offer.Offer.LimitMinTime)
            {
                return;
            }
            #region 首时收费
            if (offer.Offer.EnableFirstTime == 1)
            {
                //合并跨周的时候只创建一次                
                if(!ChargeAmountItems.Exists(t=>t.FeeType == TimingChargeFeeType.FirstTimeCharge))
                {
                    // Runs only when ChargeAmountItems, which already holds earlier calls' items,
                    // has no first-time item, so at most one exists across all timers and
                    // segments. The window is capped at FirstTimeMinute: with 60 and a 90-minute
                    // stay, the item covers the first 60 minutes.
                    minutes = (int)(endTime - beginTime).TotalMinutes;
                    if (minutes >= offer.Offer.FirstTimeMinute)
                    {
                        minutes = offer.Offer.FirstTimeMinute;
                    }
                    offertAmtItems.Add(new TimingChargeTimeSpanItem
                    {
                        FeeType = TimingChargeFeeType.FirstTimeCharge,
                        AmountOfAfterDiscounted = offer.Offer.FirstTimeAmount,
                        AmountOfBeforeDiscount = offer.Offer.FirstTimeAmount,
                        AmountOfUnit = offer.Offer.FirstTimeAmount,
                        BeginTime = beginTime,
                        EndTime = beginTime.AddMinutes(minutes),
                        Discount = 100,
                        DiscountAmount = 0,
                        Offer = offer.Offer,
                        OfferDetail = null,
                        OrderTimerId = orderTime.DiningOrderTimerId,
                        RealAmount = offer.Offer.FirstTimeAmount
                    });
                    // Moving the start past the first-time window means the service fee and main
                    // charge price only what remains, 30 minutes in that example.
                    beginTime = beginTime.AddMinutes(minutes);
                }               
            }
            #endregion
            #region 服务费收费
            if (offer.Offer.EnableServiceCharge == 1)
            {
                // The service fee spans from the start after any first-time window up to endTime.
                var oStarTime = beginTime;
                var serviceFee = JsonConvert.DeserializeObject<TimingChargeServiceFeeConfig>(offer.Offer.ServiceChargeSetting);
                // Only clock minutes are compared; equal start and end move the end to one minute
                // before the start on the next day, which the wrap test below reads as the whole
                // day. Example: 08:00 and 08:00 become 08:00 and 07:59.
                if(FormatDateTime( serviceFee.StartTime) == FormatDateTime(serviceFee.EndTime))
                {
                    serviceFee.EndTime = serviceFee.EndTime.AddDays(1).AddMinutes(-1);
                }
                // The default is written onto offer.Offer, so the main charge below also sees 30.
                if (offer.Offer.TimeMinuteUnit <= 0)
                {
                    offer.Offer.TimeMinuteUnit = 30;
                }
                // One span per calendar day: it opens at the first in-window minute and closes at
                // the minute before the first out-of-window minute after it; in-window minutes
                // later that day add nothing.
                Dictionary<string, ServiceFeeDayInfo> daySpans = [];
                // Steps one minute at a time from the start through endTime inclusive.
                for (; oStarTime <= endTime; oStarTime = oStarTime.AddMinutes(1))
                {
                    var key = oStarTime.ToString("yyyy-MM-dd");
                    if (!daySpans.ContainsKey(key))
                    {
                        daySpans.Add(key, new ServiceFeeDayInfo());
                    }
                    var temInfo = daySpans[key];
                    // The window edges are rebuilt on each day from the config's time of day; an
                    // unparsable value falls back to DateTime.MinValue.
                    var sTime = TryConvertUtil.ToDateTime(key + " " + serviceFee.StartTime.ToString("HH:mm:ss"), DateTime.MinValue);
                    var eTime = TryConvertUtil.ToDateTime(key + " " + serviceFee.EndTime.ToString("HH:mm:ss"), DateTime.MinValue);
                    // The last minute only closes an open span at endTime and is not tested
                    // against the window.
                    if (oStarTime == endTime)
                    {
                        if (temInfo.BeginTime != null && temInfo.EndTime == null)
                        {
                            temInfo.EndTime = oStarTime;
                        }
                        continue;
                    }
                    // Two cases: a normal window (start not after end) includes both edges; a
                    // window with start after end wraps midnight and covers minutes up to the end
                    // or from the start. Example: 20:00–02:00 includes 23:00 and 01:00 but not
                    // 03:00.
                    bool isContinue = sTime <= eTime && oStarTime >= sTime && oStarTime <= eTime
                       || sTime >= eTime && (oStarTime <= eTime || oStarTime >= sTime)
                       ;
                    if (isContinue)
                    {
                        if (temInfo.BeginTime == null)
                        {
                            temInfo.BeginTime = oStarTime;
                        }
                    }
                    else
                    {
                        if (temInfo.BeginTime != null && temInfo.EndTime == null)
                        {
                            // Closes at the last in-window minute, one before the current.
                            temInfo.EndTime = oStarTime.AddMinutes(-1);
                        }
                    }
                }
                foreach (var kv in daySpans)
                {
                    if (kv.Value.BeginTime != null)
                    {
                        if (kv.Value.BeginTime != null && kv.Value.EndTime == null)
                        {
                            // A span still open when the day ends closes at 23:59:59. Example:
                            // window 20:00–02:00 and stay 21:00 to 01:30 next day give
                            // 21:00–23:59:59 and 00:00–01:30.
                            kv.Value.EndTime = TryConvertUtil.ToDateTime(kv.Value.BeginTime.Value.ToString("yyyy-MM-dd") + " 23:59:59", DateTime.MinValue);
                        }
                        if (kv.Value.EndTime != null)
                        {
                            //去除免费时段
                            double timeSpan = (kv.Value.EndTime - kv.Value.BeginTime).Value.TotalMinutes;
                            // FreeTime is taken off each day's span, not once per stay. Example:
                            // 21:00–23:59:59 is about 179.98 minutes; with FreeTime 30, unit 30,
                            // Univalent 10 and Discount 80: ceil(149.98/30) = 5 units, amount 50,
                            // discounted 40, discount amount 10.
                            timeSpan -= serviceFee.FreeTime;

                            int units = 0;
                            if (offer.Offer.TimeMinuteUnit > 0)
                            {
                                units = (int)Math.Ceiling(timeSpan / offer.Offer.TimeMinuteUnit);
                            }
                            decimal amount = units * serviceFee.Univalent;
                            decimal discountAmt = amount * serviceFee.Discount / 100M;
                            // A span no longer than FreeTime gives zero or fewer units, and
                            // Discount 0 gives zero, so neither adds an item.
                            if (discountAmt > 0)
                            {
                                offertAmtItems.Add(new TimingChargeTimeSpanItem
                                {
                                    FeeType = TimingChargeFeeType.ServiceFee,
                                    AmountOfAfterDiscounted = discountAmt,
                                    AmountOfBeforeDiscount = amount,
                                    AmountOfUnit = serviceFee.Univalent,
                                    BeginTime = kv.Value.BeginTime.Value,
                                    EndTime = kv.Value.EndTime.Value,
                                    Discount = (int)serviceFee.Discount,
                                    DiscountAmount = amount - discountAmt,
                                    Offer = offer.Offer,
                                    OfferDetail = null,
                                    OrderTimerId = orderTime.DiningOrderTimerId,
                                    RealAmount = discountAmt,
                                });
                            }
                        }
                    }
                }
            }
            #endregion
            //计费方式： 0 次 1 按表 2 阶梯 3 包段
            if (offer.Offer.TimeChargeType == (int)TimeChargeType.TimeRange)
            {
                // 1为递增表方式
                // A non-positive unit becomes 30 minutes here too, as for the service fee above;
                // with 0 the start would never move on.
                if (offer.Offer.TimeMinuteUnit <= 0)
                {
                    offer.Offer.TimeMinuteUnit = 30;
                }
                // Walks from the start in TimeMinuteUnit steps; each step is priced by the detail
                // whose clock window holds the step's start, even if the step runs past that
                // window's end. FormatDateTime compares times of day on one date, so a detail
                // window running past midnight never matches.
                while (beginTime < endTime)
                {
                    minutes = offer.Offer.TimeMinuteUnit;
                    TimeChargeOfferDetailsInfoView offerDetail = offer.Details.Find(o => FormatDateTime(o.BeginTime) <= FormatDateTime(beginTime)
                        && FormatDateTime(o.EndTime) >= FormatDateTime(beginTime));
                    // With no detail covering the current time the walk stops and the rest of the
                    // stay is not charged.
                    if (offerDetail == null)
                    {
                        break;
                    }
                    minutes = (int)(endTime - beginTime).TotalMinutes;
                    // A full unit costs Amount times Discount percent, rounded by ToFixed(2).
                    // Example: unit 30, Amount 20, Discount 90, stay 70 minutes, LimitMinTime 5:
                    // two 30-minute items of 18, then the 10 minutes left exceed 5, so a third
                    // item of 18; total 54.
                    if (minutes >= offer.Offer.TimeMinuteUnit)
                    {
                        minutes = offer.Offer.TimeMinuteUnit;
                        var item = new TimingChargeTimeSpanItem
                        {
                            FeeType = TimingChargeFeeType.Offer,
                            AmountOfAfterDiscounted = (offerDetail.Amount * (offerDetail.Discount / 100M)).ToFixed(2),
                            AmountOfBeforeDiscount = offerDetail.Amount,
                            AmountOfUnit = offerDetail.Amount,
                            BeginTime = beginTime,
                            EndTime = beginTime.AddMinutes(minutes),
                            Discount = offerDetail.Discount,
                            DiscountAmount = 0,
                            Offer = offer.Offer,
                            OfferDetail = offerDetail,
                            OrderTimerId = orderTime.DiningOrderTimerId,
                        };
                        item.DiscountAmount = item.AmountOfBeforeDiscount - item.AmountOfAfterDiscounted;
                        item.RealAmount = item.AmountOfAfterDiscounted;
                        offertAmtItems.Add(item);
                        beginTime = beginTime.AddMinutes(offer.Offer.TimeMinuteUnit);
                    }
                    else
                    {
                        minutes = (int)(endTime - beginTime).TotalMinutes;
                        // A shorter tail is charged a full unit's price only above LimitMinTime
                        // and is otherwise free; either way the start reaches endTime and the loop
                        // ends.
                        if (minutes > offer.Offer.LimitMinTime)
                        {
                            var item = new TimingChargeTimeSpanItem
                            {
                                FeeType = TimingChargeFeeType.Offer,
                                AmountOfAfterDiscounted = (offerDetail.Amount * (offerDetail.Discount / 100M)).ToFixed(2),
                                AmountOfBeforeDiscount = offerDetail.Amount,
                                AmountOfUnit = offerDetail.Amount,
                                BeginTime = beginTime,
                                EndTime = beginTime.AddMinutes(minutes),
                                Discount = offerDetail.Discount,
                                DiscountAmount = 0,
                                Offer = offer.Offer,
                                OfferDetail = offerDetail,
                                OrderTimerId = orderTime.DiningOrderTimerId,
                            };
                            item.DiscountAmount = item.AmountOfBeforeDiscount - item.AmountOfAfterDiscounted;
                            item.RealAmount = item.AmountOfAfterDiscounted;
                            offertAmtItems.Add(item);
                        }
                        beginTime = beginTime.AddMinutes(minutes);
                    }
                }
            }
            else if (offer.Offer.TimeChargeType == (int)TimeChargeType.Bench)
            {
                //阶梯式计费                
                minutes = (int)(endTime - beginTime).TotalMinutes;
                // Repeatedly takes the largest step whose TimeMinutes fits the remaining minutes,
                // charges whole multiples of it from the start, and leaves the remainder for the
                // next pass until it is no more than LimitMinTime.
                while (minutes > 0 && minutes > offer.Offer.LimitMinTime)
                {
                    var offerDetail = offer.Details.Where(o => o.TimeMinutes <= minutes).OrderByDescending(o => o.TimeMinutes).FirstOrDefault();
                    if (offerDetail == null)
                    {
                        // When even the smallest step is longer than what remains, that step is
                        // used and charged once for the remaining minutes.
                        offerDetail = offer.Details.OrderBy(m => m.TimeMinutes).FirstOrDefault();
                    }
                    if (offerDetail == null)
                    {
                        break;
                    }
                    // Example: steps 60 at 30 and 120 at 50, 200 minutes, LimitMinTime 10: 120
                    // gives one item of 50 with 80 left; 60 gives one of 30 with 20 left; 20
                    // exceeds 10 but no step fits, so the 60 step is charged once for 20 minutes;
                    // total 110.
                    int quotient = (int)Math.Floor(minutes / (double)offerDetail.TimeMinutes);
                    int remainder = minutes % offerDetail.TimeMinutes;
                    int transMins = quotient * offerDetail.TimeMinutes;
                    if (quotient == 0)
                    {
                        quotient = 1;
                        remainder = 0;
                        transMins = minutes;
                    }
                    var item = new TimingChargeLadderItem()
                    {
                        FeeType = TimingChargeFeeType.Offer,
                        AmountOfAfterDiscounted = offerDetail.Amount * quotient,
                        AmountOfBeforeDiscount = offerDetail.Amount * quotient,
                        AmountOfUnit = offerDetail.Amount,
                        BeginTime = beginTime,
                        EndTime = beginTime.AddMinutes(transMins),
                        Discount = 100,
                        DiscountAmount = 0M,
                        Offer = offer.Offer,
                        OfferDetail = offerDetail,
                        OrderTimerId = orderTime.DiningOrderTimerId,
                    };
                    item.DiscountAmount = item.AmountOfBeforeDiscount - item.AmountOfAfterDiscounted;
                    item.RealAmount = item.AmountOfAfterDiscounted;
                    offertAmtItems.Add(item);
                    // The next start is endTime minus the remainder, so items chain back to back;
                    // a remainder of 0 ends the loop.
                    beginTime = endTime.AddMinutes(-remainder);
                    minutes = (int)(endTime - beginTime).TotalMinutes;
                }
            }
            else if (offer.Offer.TimeChargeType == (int)TimeChargeType.Package)
            {
                // 包段式
                TimingChargePackageConfig packageConfig = JsonConvert.DeserializeObject<TimingChargePackageConfig>(offer.Offer.PackageSetting);
                // A null result from PackageSetting adds no main charge.
                if (packageConfig != null)
                {
                    double allMin = (endTime - beginTime).TotalMinutes;
                    if (allMin > offer.Offer.LimitMinTime)
                    {
                        // The base charge is BasicCharge for BasicBurningTime hours from the
                        // start, whatever the stay's length.
                        decimal amount = packageConfig.BasicCharge;
                        DateTime basicEndTime = beginTime.AddHours(packageConfig.BasicBurningTime);
                        // 是否启用保底截止时间
                        if (packageConfig.IsEnableAutoShopBasic == 1)
                        {
                            // AutoStopBasicTime is read as HH:mm on the start's date. Example:
                            // stay 19:00–23:00, 3 basic hours and stop time 21:00: the stop lies
                            // after the start and before both the base end 22:00 and the stay end,
                            // so the base ends at 21:00.
                            var basicTime = TryConvertUtil.ToDateTime(beginTime.ToString("yyyy-MM-dd") + " " + packageConfig.AutoStopBasicTime + ":00");
                            if (basicTime < endTime)
                            {
                                if (basicTime < beginTime)
                                {
                                    // A stop time earlier in the day than the start means the next
                                    // day's.
                                    basicTime = basicTime.AddDays(1);
                                }
                                if (basicTime < basicEndTime)
                                {
                                    if (basicTime > beginTime) 
                                    {
                                        basicEndTime = basicTime;
                                    }
                                    else if (basicTime.AddDays(1) < endTime) 
                                    {
                                        // Reached only when the stop time equals the start; the
                                        // base then ends one day later if that is still before the
                                        // stay ends.
                                        basicEndTime = basicTime.AddDays(1);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without the stop time the base is clipped to the stay end; with it,
                            // a stop time at or after endTime leaves the base end at start plus
                            // BasicBurningTime, and the negative remainder below adds no overtime.
                            if (endTime < basicEndTime)
                            {
                                basicEndTime = endTime;
                            }
                        }
                        offertAmtItems.Add(new TimingChargeTimeSpanItem
                        {
                            FeeType = TimingChargeFeeType.Offer,
                            AmountOfAfterDiscounted = amount,
                            AmountOfBeforeDiscount = amount,
                            AmountOfUnit = packageConfig.BasicCharge,
                            BeginTime = beginTime,
                            EndTime = basicEndTime,
                            Discount = 100,
                            DiscountAmount = 0,
                            Offer = offer.Offer,
                            OfferDetail = null,
                            OrderTimerId = orderTime.DiningOrderTimerId,
                            RealAmount = amount,
                        });
                        beginTime = basicEndTime;
                        //保底计算完再计算
                        allMin = (endTime - beginTime).TotalMinutes;
                        // Overtime is charged only for minutes beyond FreeTime. Continuing the
                        // example: 21:00–23:00 is 120 minutes; FreeTime 15 leaves 105; unit 30
                        // gives ceil(3.5) = 4 units, times Univalent 10 is 40.
                        if (allMin > 0 && allMin > packageConfig.FreeTime)
                        {
                            //扣除免费时间
                            allMin -= packageConfig.FreeTime;
                            int units = 0;
                            // This branch does not default TimeMinuteUnit; a non-positive unit
                            // gives 0 units and no overtime item unless the service-fee block
                            // already set it to 30.
                            if (offer.Offer.TimeMinuteUnit > 0)
                            {
                                units = (int)Math.Ceiling(allMin / offer.Offer.TimeMinuteUnit);
                            }
                            decimal price = units * packageConfig.Univalent;
                            if (price > 0)
                            {
                                offertAmtItems.Add(new TimingChargeTimeSpanItem
                                {
                                    FeeType = TimingChargeFeeType.Offer,
                                    AmountOfAfterDiscounted = price,
                                    AmountOfBeforeDiscount = price,
                                    AmountOfUnit = packageConfig.Univalent,
                                    BeginTime = beginTime,
                                    EndTime = endTime,
                                    Discount = 100,
                                    DiscountAmount = 0,
                                    Offer = offer.Offer,
                                    OfferDetail = null,
                                    OrderTimerId = orderTime.DiningOrderTimerId,
                                    RealAmount = price,
                                });
                            }
                        }
                    }
                }
            }
            //时段优惠
            if (orderTime.ManualDiscount < 100 && orderTime.ManualDiscount != 0)
            {
                // A ManualDiscount below 100 and nonzero replaces every item's discount,
                // first-time and service-fee items included, and is applied to the pre-discount
                // amount. Example: 50 before and ManualDiscount 80 give 40 after and 10 discount.
                foreach (var item in offertAmtItems)
                {
                    item.Discount = orderTime.ManualDiscount;
                    item.AmountOfAfterDiscounted = (orderTime.ManualDiscount / 100M * item.AmountOfBeforeDiscount).ToFixed(2);
                    item.DiscountAmount = item.AmountOfBeforeDiscount - item.AmountOfAfterDiscounted;
                    item.RealAmount = item.AmountOfAfterDiscounted;
                }
            }
            temAmountItems.AddRange(offertAmtItems);
            //限额
            if (offer.Offer.LimitMaxAmount > 0)
            {
                // LimitMaxAmount is a running budget over this call's items in order, and each
                // call has its own. Example: cap 50 and four items of 18: the first two stay
                // whole, the third is cut to 14 with LimitAmtType 2, the fourth to 0 with
                // LimitAmtType 3; RealAmount sums to 50. Untouched items keep the default 1.
                var limitAmt = offer.Offer.LimitMaxAmount;
                foreach (var item in temAmountItems)
                {
                    // Only RealAmount is cut; the discounted and pre-discount amounts stay as
                    // computed.
                    if (limitAmt <= item.AmountOfAfterDiscounted)
                    {
                        item.RealAmount = limitAmt;
                        item.LimitAmtType = 2;
                        if (limitAmt == 0)
                        {
                            item.LimitAmtType = 3;
                        }
                    }
                    limitAmt -= item.AmountOfAfterDiscounted;
                    if (limitAmt <= 0)
                    {
                        limitAmt = 0;
                    }
                }
            }
            // Appending after all rewrites lets the next call's first-time check see this call's
            // items.
            this.ChargeAmountItems.AddRange(temAmountItems);
        }
        private static DateTime FormatDateTime(DateTime time)
        {
            // Keeps only HH:mm and parses it back, giving that time of day on the current date, so
            // comparisons ignore the date and seconds.
            return Convert.ToDateTime(time.ToString("HH:mm"));
        } 
        #region 属性
        /// <summary>
        /// 总时间
        /// </summary>
        public int TotalMinutes { get; private set; }
        /// <summary>
        /// 总实价
        /// </summary>
        public decimal RealAmount
        {
            get
            {
                // Sums the unmerged items after caps, so it equals the RealAmount total of
                // MergeChargeAmountItems.
                return ChargeAmountItems.Sum(m => m.RealAmount);
            }
        }
        #endregion
        #region 内部方法
        private int GetTotalMinutes()
        {
            if (OrderTimers == null)
            {
                return 0;
            }
            int totalMinutes = 0;
            OrderTimers.ForEach(timer =>
            {
                // Each timer's minutes are truncated separately from the raw times, seconds
                // included. Example: 10:00:30 to 10:45:10 is 44.67 minutes and counts as 44.
                totalMinutes += (int)(timer.EndTime - timer.BeginTime).TotalMinutes;
            });
            return totalMinutes;
        }
        /// <summary>
        /// Maps DayOfWeek, where Sunday is 0, to a Monday-first index: Monday 0 through Saturday 5
        /// and Sunday 6, matching the seven-entry offer lists.
        /// </summary>
        public static int ToDayOfWeekIndex(DayOfWeek week)
        {
            if (week == System.DayOfWeek.Sunday)
            {
                return 6;
            }
            return (int)week - 1;
        }
        #endregion
        #region 其他类
        /// <summary>
        /// Kind of a charge item; FirstTimeCharge is also what the first-time check searches
        /// ChargeAmountItems for.
        /// </summary>
        public enum TimingChargeFeeType
        {
            /// <summary>
            /// 首时收费
            /// </summary>
            FirstTimeCharge = 1,
            /// <summary>
            /// 服务费
            /// </summary>
            ServiceFee = 2,
            /// <summary>
            /// 优惠金额
            /// </summary>
            Offer = 3,
        }
        /// <summary>
        /// Item used for first-time, service-fee, time-range and package charges. Discount is the
        /// percent paid, 100 meaning none, and Minutes truncates the span to whole minutes.
        /// </summary>
        public class TimingChargeTimeSpanItem : ITimingChargeItem
        {
            public long OrderTimerId { get; set; }
            public TimingChargeFeeType FeeType { get; set; }
            public DateTime BeginTime { get; set; }
            public DateTime EndTime { get; set; }
            public int Minutes { get { return (int)(EndTime - BeginTime).TotalMinutes; } }
            public int Discount { get; set; }
            public decimal AmountOfUnit { get; set; }
            public decimal ServiceFee {  get; set; }
            public decimal AmountOfAfterDiscounted { get; set; }
            public decimal AmountOfBeforeDiscount { get; set; }
            public decimal DiscountAmount { get; set; }
            public decimal RealAmount { get; set; }
            public TimeChargeOfferInfoView Offer { get; set; }
            public TimeChargeOfferDetailsInfoView OfferDetail { get; set; }
            public int LimitAmtType { get; set; } = 1;
        }
        /// <summary>
        /// Item used for ladder charges; AmountOfUnit is the step price and the amounts are that
        /// price times the whole steps charged.
        /// </summary>
        public class TimingChargeLadderItem : ITimingChargeItem
        {
            public long OrderTimerId { get; set; }
            public TimingChargeFeeType FeeType { get; set; }
            public DateTime BeginTime { get; set; }
            public DateTime EndTime { get; set; }
            public int Minutes { get { return (int)(EndTime - BeginTime).TotalMinutes; } }
            public int Discount { get; set; }
            public decimal AmountOfUnit { get; set; }
            public decimal AmountOfAfterDiscounted { get; set; }
            public decimal ServiceFee { get; set; } 
            public decimal AmountOfBeforeDiscount { get; set; }
            public decimal DiscountAmount { get; set; }
            public decimal RealAmount { get; set; }
            public TimeChargeOfferInfoView Offer { get; set; }
            public TimeChargeOfferDetailsInfoView OfferDetail { get; set; }
            public int LimitAmtType { get; set; } = 1;
        }
        public class TimingChargePackageItem : ITimingChargeItem
        {
            public long OrderTimerId { get; set; }
            public TimingChargeFeeType FeeType { get; set; }
            public DateTime BeginTime { get; set; }
            public DateTime EndTime { get; set; }
            public int Minutes { get { return (int)(EndTime - BeginTime).TotalMinutes; } }
            public int Discount { get; set; }
            public decimal AmountOfUnit { get; set; }
            public decimal AmountOfAfterDiscounted { get; set; }
            public decimal ServiceFee { get; set; }
            public decimal AmountOfBeforeDiscount { get; set; }
            public decimal DiscountAmount { get; set; }
            public decimal RealAmount { get; set; }
            public TimeChargeOfferInfoView Offer { get; set; }
            public TimeChargeOfferDetailsInfoView OfferDetail { get; set; }
            public int LimitAmtType { get; set; } = 1;
        }
        /// <summary>
        /// Shape of the JSON in ServiceChargeSetting. Only the time of day of StartTime and EndTime
        /// is used; Discount is the percent paid, Univalent the price per TimeMinuteUnit, and
        /// FreeTime the minutes taken off each day's span.
        /// </summary>
        public class TimingChargeServiceFeeConfig
        {
            public DateTime StartTime { get; set; }
            public DateTime EndTime { get; set; }
            public decimal Discount { get; set; }
            public decimal Univalent { get; set; }
            public int FreeTime { get; set; }
        }
        /// <summary>
        /// Shape of the JSON in PackageSetting: BasicBurningTime is in hours, BasicCharge the base
        /// price, Univalent the price per TimeMinuteUnit after the base, FreeTime the free minutes
        /// after the base, and AutoStopBasicTime an HH:mm string used when IsEnableAutoShopBasic is
        /// 1.
        /// </summary>
        public class TimingChargePackageConfig
        {
            public int BasicBurningTime { get; set; }
            public decimal BasicCharge { get; set; }
            public decimal Univalent { get; set; }
            public int FreeTime { get; set; }
            // 是否启用保底截止时间
            public int IsEnableAutoShopBasic { get; set; }
            public string AutoStopBasicTime { get; set; }
        }

        /// <summary>
        /// Per-day service-fee span: a null BeginTime means no in-window minute has been seen yet,
        /// a null EndTime that the span is still open.
        /// </summary>
        public class ServiceFeeDayInfo
        {
            public DateTime? BeginTime { get; set; }
            public DateTime? EndTime { get; set; }
        }
        /// <summary>
        /// Common shape of all items, letting ChargeAmountItems mix time-span and ladder items.
        /// LimitAmtType records the cap result: 1 by default, 2 when RealAmount was cut, 3 when cut
        /// to 0.
        /// </summary>
        public interface ITimingChargeItem
        {
            long OrderTimerId { get; set; }
            DateTime BeginTime { get; set; }
            DateTime EndTime { get; set; }
            TimingChargeFeeType FeeType { get; set; }
            int Minutes { get; }
            int Discount { get; set; }
            decimal AmountOfUnit { get; set; }
            decimal AmountOfAfterDiscounted { get; set; }
            decimal AmountOfBeforeDiscount { get; set; }
            decimal DiscountAmount { get; set; }
            decimal ServiceFee { get; set; }
            decimal RealAmount { get; set; }
            /// <summary>
            /// 计费优惠
            /// </summary>
            TimeChargeOfferInfoView Offer { get; set; }
            int LimitAmtType { get; set; }
            //计费优惠明细
            TimeChargeOfferDetailsInfoView OfferDetail { get; set; }

        }

       
        #endregion
    }
}
