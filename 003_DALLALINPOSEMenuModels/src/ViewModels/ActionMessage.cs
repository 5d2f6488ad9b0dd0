/*
 * Result objects for operations: a success flag with an optional message, and in the generic form
 * a payload of type T. The constructors chain, so each overload fills only some fields and leaves
 * the rest at their defaults.
 */
using Newtonsoft.Json;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class ActionMessage
    {
        public bool Success { get; set; }

        public string? Message { get; set; }

        public string? ErrorCode { get; set; }

        public ActionMessage(bool success)
        {
            Success = success;
            ErrorCode = string.Empty;
        }

        /// <summary>
        /// This runs the (success) constructor and then the (success, message) constructor first,
        /// so a null errorCode replaces the empty default set in the base constructor.
        /// </summary>
        public ActionMessage(bool success, string? message, string? errorCode) : this(success, message)
        {
            ErrorCode = errorCode;
        }

        public ActionMessage(bool success, string? message) : this(success)
        {
            Message = message;
        }
    }

    public class ActionMessage<T>
    {
        public T? Content { get; set; }

        public string? Message { get; set; }

        public bool Success { get; set; }

        private ActionMessage(T? content)
        {
            Content = content;
        }

        public ActionMessage(bool success, T? content) : this(content)
        {
            Success = success;
        }

        public ActionMessage(bool success, T? content, string msg) : this(content)
        {
            Success = success;
            Message = msg;
        }
    }
}
