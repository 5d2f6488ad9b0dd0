/*
 * Plain data holder describing one upgrade package: a version id, a date, a sub-version, package
 * fields, an intro, details, a version name and an integer level. It does no checks or conversion.
 */
using System;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class UpgradePackageVModel
    {
        /// <summary>
        /// 系统版本ID
        /// </summary>
        public int sys_version_id { get; set; }
        public DateTime upgrade_date { get; set; }
        public string upgrade_sub_version { get; set; }
        public string upgrade_packer_add { get; set; }

        public string upgrade_packer_md5 { get; set; }
        public string upgrade_intro { get; set; }

        public string upgrade_details { get; set; }
        public string version_name { get; set; }

        public int level { get; set; }


    }
}
