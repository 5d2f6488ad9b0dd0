namespace DALLALIN.RMS.Common.Tasks
{
    /// <summary>
    /// 包装类型 处理默认值问题
    /// </summary>
    public class ValueHolder<T>
    {
        /// <summary>
        /// A reference box, so one instance can be shared across async flows and changed in place.
        /// </summary>
        public T Value { get; set; }
    }
}
