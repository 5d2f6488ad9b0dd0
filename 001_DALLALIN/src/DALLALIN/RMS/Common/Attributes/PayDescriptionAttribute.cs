/*
 * Attaches one text description to a property; the attribute may appear once per property and is
 * marked inheritable.
 */
using System;
using System.Collections.Generic;

namespace DALLALIN.RMS.Common.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class PayDescriptionAttribute : Attribute
    {
        public string Description { get; set; }
        /// <param name="des"></param>
        public PayDescriptionAttribute(string des)
        {
            // Stored exactly as passed, null included.
            this.Description = des;
        }
        public SortedDictionary<string,string> ConvertToSortedDictionary()
        {
            
            return null;
        }
    }
}
