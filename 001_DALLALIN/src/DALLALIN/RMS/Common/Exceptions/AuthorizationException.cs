/*
 * Thrown when an operation needs a supervisor's authorization.
 */
namespace DALLALIN.RMS.Common.Exceptions
{
    /// <summary>
    /// 授权异常：操作需要主管授权
    /// </summary>
    public class AuthorizationException : Exception
    {
        public AuthorizationException(string message)
            : base(message)
        {
        }
    }
}
