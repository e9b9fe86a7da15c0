/*
 * Checks that a non-empty value appears in the listing collection. The input is lowercased before
 * the lookup, so it matches only entries stored in lower case. Null or empty input fails only when
 * ismandatory is set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class ListValidationRule : ValidationRule
    {
        private string _name;
        private bool _ismandatory;
        private List<string> _listing;

        public string name {
            get { return _name; }
            set { _name = value; }
        }

        public bool ismandatory
        {
            get { return _ismandatory; }
            set { _ismandatory = value; }
        }

        public List<string> listing
        {
            get { return _listing; }
            set { _listing = value; }
        }

        public ListValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null && ((string)value).Length > 0)
            {
                string str = (string)value;
                // listing must be assigned before a non-empty value arrives. The failure message
                // starts with name, so an unset name leaves it without a subject.
                if (!listing.Contains(str.ToLower()))
                {
                    return new ValidationResult(false, name + " couldn't be found on the database");
                }
            }
            else
            {
                if (ismandatory)
                {
                    return new ValidationResult(false, "This field is mandatory");
                }
            }
            return new ValidationResult(true, null);
        }

    }
}
