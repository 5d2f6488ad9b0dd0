/*
 * Holds a signed-in staff member's state: identity, credentials, login and settle times, permitted
 * operation ids, admin flag, token and service host. DislpayName joins LoginName and UserName, and
 * LoginUserSessionId creates a session id the first time it is read.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class LoginInfoVModel
    {
        private string _loginUserSessionId = string.Empty;

        public int StaffId
        {
            get;
            set;
        }

        public string LoginName
        {
            get;
            set;
        }

        public string Phone
        {
            get;
            set;
        }

        public string UserName
        {
            get;
            set;
        }

        public string Password
        {
            get;
            set;
        }

        public string AuthCode
        {
            get;
            set;
        }

        public DateTime LastLoginTime
        {
            get;
            set;
        }

        public DateTime? LastSettleTime
        {
            get;
            set;
        }

        public string DislpayName
        {
            get
            {
                // Built as LoginName[UserName]; a null part becomes empty text, so u01 with no
                // user name gives u01[].
                return LoginName + "[" + UserName + "]";
            }
        }

        public bool UseSelfCard
        {
            get;
            set;
        }

        public string LoginUserSessionId
        {
            get
            {
                // A null, empty or whitespace id is replaced by a new GUID string and kept, so
                // later reads return the same id until the setter assigns another; assigning a
                // blank value makes the next read generate a fresh one.
                if (string.IsNullOrWhiteSpace(_loginUserSessionId))
                {
                    _loginUserSessionId = Guid.NewGuid().ToString();
                }

                return _loginUserSessionId;
            }
            set
            {
                _loginUserSessionId = value;
            }
        }

        public int[] Operations
        {
            get;
            set;
        }

        public bool IsSupperAdmin
        {
            get; set;
        }

        public string Token
        {
            get;
            set;
        }

        public int AutoUpgrate
        {
            get;
            set;
        }

        /// <summary>
        /// 商户服务域名
        /// </summary>
        public string MerchantRealHost { get; set; }
    }
}
