using System;

namespace DALLALIN.RMS.Common.Exceptions
{
    /// <summary>
    /// 登录异常(工号密码)
    /// </summary>
    public class AuthenticationException : Exception
    {
        #region 输入详细信息
        /// <summary>
        /// Null after the parameterless constructor, equal to the message when only a message is
        /// given.
        /// </summary>
        public string Detail { get; private set; }
        #endregion
        #region 初始化登录异常的新对象
        /// <summary>
        /// 初始化登录异常的新对象
        /// </summary>
        public AuthenticationException() { }
        /// <summary>
        /// 初始化登录异常的新对象
        /// </summary>
        /// <param name="message">异常的读取消息</param>
        public AuthenticationException(string message)
            : base(message)
        {
            Detail = message;
        }
        /// <summary>
        /// 初始化登录异常的新对象
        /// </summary>
        /// <param name="message">异常的读取消息</param>
        /// <param name="detail">补充信息</param>
        public AuthenticationException(string message, string detail)
            : base(message)
        {
            // Kept apart from Message, so the two can differ or be null separately.
            Detail = detail;
        }
        #endregion
    }
}
