/*
 * Describes an e-menu layout as a tree: a template holds pages and each page holds elements.
 * Styles, props, animations and events stay raw Json.NET JObject or JArray values, so any JSON
 * shape passes through without a typed model. Swipe direction and effect appear on both the
 * template and each page.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace DALLALIN.POS.EMenu.Models.ViewModels
{
    public class EMenuTemplateVModel
    {
        public string id { get; set; }

        public string title { get; set; }

        public string description { get; set; }

        public string auther { get; set; }

        public string script { get; set; }

        public int width { get; set; }

        /// <summary>
        /// Height is a string while width is an int, so the two are read and written as different
        /// JSON kinds.
        /// </summary>
        public string height { get; set; }

        public string deviceDirection { get; set; }

        public string swiperDirection { get; set; }

        public string swiperEffect { get; set; }

        public List<EMenuPageVModel> pages { get; set; }
    }

    public class EMenuPageVModel
    {
        public string id { get; set; }

        public string type { get; set; }

        public string name { get; set; }

        public string title { get; set; }

        public JObject style { get; set; }

        public JObject props { get; set; }

        public string swiperDirection { get; set; }

        public string swiperEffect { get; set; }

        public List<EMenuElementVModel> elements { get; set; }

    }

    public class EMenuElementVModel
    {
        public string id { get; set; }

        public string type { get; set; }

        public string name { get; set; }

        public int animationRunType { get; set; }

        public JArray animations { get; set; }

        public JArray events { get; set; }

        public JObject style { get; set; }

        public JObject props { get; set; }

    }
   
}
