/*
 * An exception whose message is meant to be shown to the user, with `Detail` holding either the
 * same text or a separate detail string.
 */
namespace DALLALIN.RMS.Common
{
    /// <summary>
    /// 业务提示异常：消息直接展示给用户
    /// </summary>
    public class MessageException : Exception
    {
        public string Detail { get; private set; }

        /// <summary>
        /// With this constructor, `Detail` is the same text as `Message`.
        /// </summary>
        public MessageException(string message)
            : base(message)
        {
            Detail = message;
        }

        public MessageException(string message, string detail)
            : base(message)
        {
            Detail = detail;
        }

        /// <summary>
        /// This factory is typed as plain `Exception`, so it fits a `throw` expression, and it sets
        /// `Detail` equal to the message.
        /// </summary>
        public static Exception GetException(string message)
        {
            return new MessageException(message);
        }
    }
}
