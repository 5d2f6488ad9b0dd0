using System;
using System.Collections.Generic;
using DALLALIN.POS.EMenu.Models.DataModels;


namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// Queued voice reminder for a dish rush. Id is a new Guid for each instance, so every queued
    /// entry is unique.
    /// </summary>
    public class WarnVoiceRemindQueneVModel
    {
        /// <summary>
        /// 催菜菜品Id
        /// </summary>
        public long CrossDishId { get; set; }

        /// <summary>
        /// 其他催菜菜品Id
        /// </summary>
        public List<long> TableCrossDishIds { get; set; }

        /// <summary>
        /// 语音提醒内容
        /// </summary>

        public string VoiceRemindContent { get; set; }
        /// <summary>
        /// 级别
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 播报的次数
        /// </summary>
        public int PlayVoiceNum { get; set; }

        /// <summary>
        /// 唯一标识
        /// </summary>

        public string Id { get; set; } = Guid.NewGuid().ToString();
    }
}
