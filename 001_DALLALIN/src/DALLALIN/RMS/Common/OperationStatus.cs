/*
 * Carries the outcome of an operation as a success flag plus a message. The static Success and
 * Error factories build the two cases, and Success() leaves the message empty.
 */
namespace DALLALIN.RMS.Common
{
    public class OperationStatus
    {
        /// <summary>
        /// 状态(成功、失败)
        /// </summary>
        public bool Status { get; set; }


        public string Message { get; set; }

        /// <summary>
        /// Leaves Status false and Message null, so a default-constructed result reads as a failure
        /// without text.
        /// </summary>
        public OperationStatus()
        {

        }
        public OperationStatus(bool status, string msg)
        {
            this.Status = status;
            this.Message = msg;
        }
        /// <summary>
        /// 成功
        /// </summary>
        public static OperationStatus Success()
        {
            return new OperationStatus(true, string.Empty);
        }
        /// <summary>
        /// 成功
        /// </summary>
        /// <param name="msg">成功信息</param>
        public static OperationStatus Success(string msg)
        {
            return new OperationStatus(true, msg);
        }
        /// <summary>
        /// 失败
        /// </summary>
        /// <param name="msg">失败信息</param>
        public static OperationStatus Error(string msg)
        {
            return new OperationStatus(false, msg);
        }

    }
}
