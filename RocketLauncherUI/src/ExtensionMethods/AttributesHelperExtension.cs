/*
 * Returns an enum value's DescriptionAttribute text, or the value's name when it has none.
 */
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
        public static string ToDescription(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            // Undefined numbers and combined flags match no field, so their ToString text is
            // returned.
            if (field == null)
                return value.ToString();
            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
