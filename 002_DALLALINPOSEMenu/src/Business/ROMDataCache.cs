/*
 * Keeps member cards, payment tickets, credit customers and credit customer users in the
 * process-wide MemoryCache, each under its own text prefix plus an id, so the four kinds never
 * share a key. Every setter builds the key from the object, skips storing when that key is empty,
 * removes any old entry and stores the new one to expire a fixed 120 minutes later, counted from
 * RMSDateTime.Now. Every getter rebuilds the same key from the id and returns null when the entry
 * is absent, expired or of another type.
 */
using DALLALIN.POS.EMenu.Models.ViewModels;
using DALLALIN.RMS.BusinessLogicCommon.Models;
using DALLALIN.RMS.Common;
using System;
using System.Runtime.Caching;
using System.Threading.Tasks;

namespace DALLALIN.POS.EMenu.Business
{
    public static class ROMDataCache
    {
        /// <summary>
        /// Absolute lifetime in minutes, set once when an entry is stored; reading an entry does
        /// not extend it.
        /// </summary>
        private const int TimeOut = 120; // 内存存储失效时间（分钟）
        private const string MemeberCachePrefix = "MEMBER_CACHE_";
        private const string TicketCachePrefix = "TICKET_CACHE_";
        private const string CreditCustomerCachePrefix = "CREDIT_CUSTOMER_CACHE_";
        private const string CrditCustomerUserCachePrefix = "CREDIT_CUSTOMER_USER_CACHE_";

        /// <summary>
        /// MemoryCache.Default is shared by the whole process, which is why every key carries a
        /// prefix.
        /// </summary>
        private static ObjectCache _cache = MemoryCache.Default; // 内存缓存方法

        private static string GetMemberCardCacheKey(int cardId)
        {
            // Id 0 is not rejected here, so it maps to "MEMBER_CACHE_0" like any other id.
            return MemeberCachePrefix + cardId.ToString();
        }

        private static string GetMemberCardCacheKey(MemberCardViewModel card)
        {
            if (card == null)
            {
                // An empty key tells the setter to store nothing.
                return string.Empty;
            }
            return MemeberCachePrefix + card.MemberCardId.ToString();
        }

        public static async Task SetMemberCard(MemberCardViewModel card)
        {
            // 按 key 存储 add 返回的是false，和set功能基本一致，但是set能覆盖
            var key = GetMemberCardCacheKey(card);
            if (!string.IsNullOrWhiteSpace(key))
            {
                _cache.Remove(key);
                // Each store starts a fresh 120-minute window, so re-saving an object also renews
                // its expiry.
                _cache.Set(key, card, new DateTimeOffset(RMSDateTime.Now.AddMinutes(TimeOut)));
            }

            // Nothing is actually awaited; all the work above runs synchronously before the
            // returned task completes.
            await Task.CompletedTask;
        }

        /// <summary>
        /// 获取会员信息
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns></returns>
        public static MemberCardViewModel GetMemberCard(int cardId)
        {
            var key = GetMemberCardCacheKey(cardId);
            if (_cache.Contains(key))
            {
                // as yields null if an object of another type sits under the key.
                return _cache[key] as MemberCardViewModel;
            }

            return null;
        }

        private static string GetTicketCacheKey(int ticketId)
        {
            // Ticket 7 becomes "TICKET_CACHE_7".
            return TicketCachePrefix + ticketId.ToString();
        }
        private static string GetTicketCacheKey(TickPaymentModel ticket)
        {
            if (ticket == null)
            {
                return string.Empty;
            }
            return TicketCachePrefix + ticket.TicketId.ToString();
        }

        /// <summary>
        /// 获取账单信息
        /// </summary>
        /// <param name="ticketId"></param>
        /// <returns></returns>
        public static TickPaymentModel GetTicket(int ticketId)
        {
            var key = GetTicketCacheKey(ticketId);
            if (_cache.Contains(key))
            {
                return _cache[key] as TickPaymentModel;
            }

            return null;
        }
        public static void SetTicket(TickPaymentModel ticket)
        {
            // 按 key 存储 add 返回的是false，和set功能基本一致，但是set能覆盖
            var key = GetTicketCacheKey(ticket);
            if (!string.IsNullOrWhiteSpace(key))
            {
                _cache.Remove(key);
                _cache.Set(key, ticket, new DateTimeOffset(RMSDateTime.Now.AddMinutes(TimeOut)));
            }
        }
        private static string GetCreditCustomerCacheKey(int customerId, int isMember)
        {
            // Id 0 gives an empty key, so such customers are never stored and lookups for id 0
            // always return null.
            if (customerId == 0)
            {
                return string.Empty;
            }
            // isMember is part of the key, so customer 42 is cached separately as
            // "CREDIT_CUSTOMER_CACHE_42_1" and "CREDIT_CUSTOMER_CACHE_42_0".
            return $"{CreditCustomerCachePrefix}{customerId}_{isMember}";
        }
        private static string GetCreditCustomerCacheKey(CreditCustomerModel customer)
        {
            if (customer == null)
            {
                return string.Empty;
            }
            return GetCreditCustomerCacheKey(customer.Id, customer.IsMember);
        }
        public static void SetCreditCustomer(CreditCustomerModel customer)
        {
            // 按 key 存储 add 返回的是false，和set功能基本一致，但是set能覆盖
            var key = GetCreditCustomerCacheKey(customer);
            if (!string.IsNullOrWhiteSpace(key))
            {
                _cache.Remove(key);
                _cache.Set(key, customer, new DateTimeOffset(RMSDateTime.Now.AddMinutes(TimeOut)));
            }
        }

        /// <summary>
        /// 获取客户信息
        /// </summary>
        /// <param name="customerId"></param>
        /// <param name="isMember"></param>
        /// <returns></returns>
        public static CreditCustomerModel GetCreditCustomer(int customerId, int isMember)
        {
            var key = GetCreditCustomerCacheKey(customerId, isMember);
            if (_cache.Contains(key))
            {
                return _cache[key] as CreditCustomerModel;
            }

            return null;
        }

        private static string GetCrditCustomerUserCacheKey(int userId, int isMember)
        {
            // Same zero-id rule as for credit customers.
            if (userId == 0)
            {
                return string.Empty;
            }
            return $"{CrditCustomerUserCachePrefix}{userId}_{isMember}";
        }
        private static string GetCrditCustomerUserCacheKey(MemberCreditorModel user, int isMember)
        {
            if (user == null)
            {
                return string.Empty;
            }
            // isMember comes from the caller, not from the object, so setter and getter must pass
            // the same value to reach the same entry.
            return GetCrditCustomerUserCacheKey(user.MemberCreditorID, isMember);
        }
        public static void SetCrditCustomerUser(MemberCreditorModel customer, int isMember)
        {
            // 按 key 存储 add 返回的是false，和set功能基本一致，但是set能覆盖
            var key = GetCrditCustomerUserCacheKey(customer, isMember);
            if (!string.IsNullOrWhiteSpace(key))
            {
                _cache.Remove(key);
                _cache.Set(key, customer, new DateTimeOffset(RMSDateTime.Now.AddMinutes(TimeOut)));
            }
        }

        /// <summary>
        /// 获取客户人员信息
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="isMember"></param>
        /// <returns></returns>
        public static MemberCreditorModel GetCrditCustomerUser(int userId, int isMember)
        {
            var key = GetCrditCustomerUserCacheKey(userId, isMember);
            if (_cache.Contains(key))
            {
                // Null when the entry is missing, expired or not a MemberCreditorModel.
                return _cache[key] as MemberCreditorModel;
            }

            return null;
        }
    }
}
