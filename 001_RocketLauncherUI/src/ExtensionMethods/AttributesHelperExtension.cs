using System;
using System.Reflection;
using System.ComponentModel;

namespace RocketLauncher.UI.ExtensionMethods
{
    // <summary>
    // Retrieving description versions of variables
    // </summary>
    public static class AttributesHelperExtension
    {
        /// <summary>
        /// Returns the text of the member's Description attribute, or the member name when it has
        /// none.
        /// </summary>
        public static string ToDescription(this Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
