namespace VelviNix
{
 
        /// <summary>
        /// Internal to VelviNix, and CheckResponse is 0, the default value.
        /// </summary>
        internal enum SignScene
        {
            /// <summary>
            /// 检查响应
            /// </summary>
            CheckResponse = 0,
            /// <summary>
            /// 检查通知
            /// </summary>
            CheckNotify = 1
        }

}
