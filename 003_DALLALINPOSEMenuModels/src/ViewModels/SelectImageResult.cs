using System;
using System.IO;



namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    /// <summary>
    /// 返回选择相片结果
    /// </summary>
    public class SelectImageResult
    {
        /// <summary>
        /// 图片文件流
        /// </summary>
        public Stream Stream { get; set; }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string Uri { get; set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrMsg { get; set; }





    }
}
