using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class DoubleValidationRule : ValidationRule
    {
        #region Private Properties
        private double _min;
        private double _max;
        private bool _globalSystem;
        private bool _allowNull;
        private bool _required;
        private int _multipleValueCount;
        #endregion

        #region Public Properties
        public double min { get { return _min; } set { _min = value; } }
        public double max { get { return _max; } set { _max = value; } }
        public bool globalSystem { get { return _globalSystem; } set { _globalSystem = value; } }
        public bool allowNull { get { return _allowNull; } set { _allowNull = value; } }
        public bool required { get { return _required; } set { _required = value; } }
        public int multipleValueCount { get { return _multipleValueCount; } set { _multipleValueCount = value; } }
        #endregion

        public DoubleValidationRule()
        {
            // Double.MinValue and Double.MaxValue mean "no limit"; a multipleValueCount of 1 means
            // a single value that is never split.
            min = Double.MinValue;
            max = Double.MaxValue;
            required = false;
            multipleValueCount = 1;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string valueLive = value == null ? "" : (string)value;
            string valueStr = value == null ? "" : ((string)value).Trim();
            if ((!globalSystem) && (value != null) && (valueStr.CompareTo("use_global") == 0))
            {
                return new ValidationResult(true, null);
            }

            double d = 0;
            if (required || !(value == null || valueLive.Length == 0))
            {
                if ((!allowNull) || !(value == null || valueStr.Length == 0))
                {
                    string strValue = (string)value;
                    List<string> values = new List<string>();
                    if (multipleValueCount > 1)
                    {
                        string[] doubleValues = strValue.Split(new char[] { '|' });
                        // Only an upper count is enforced. With multipleValueCount 3, "1.5|2"
                        // passes and "1|2|3|4" fails; an empty piece, as in "1||2", then fails
                        // parsing.
                        if (doubleValues.Length > multipleValueCount) return new ValidationResult(false, "Field must consist of a maximum of " + multipleValueCount + " decimal numbers split using the | character");
                        foreach (var val in doubleValues) values.Add(val);                        
                    }
                    else
                    {
                        // With a count of 1, the whole text is one value, so "1|2" fails as an
                        // invalid number.
                        values.Add(strValue);
                    }

                    foreach (var val in values)
                    {
                        try
                        {
                            // Every kind of parse failure returns the same "Invalid Decimal
                            // number" result.
                            d = System.Xml.XmlConvert.ToDouble(val);
                        }
                        catch (Exception)
                        {
                            return new ValidationResult(false, "Invalid Decimal number");
                        }
                        // Values are checked in order, and the first one out of range returns.
                        // Example: with min 0 and max 1, "0.5|2" fails on 2 with "between 0 and
                        // 1".
                        if ((min != Double.MinValue && d < min) || (max != Double.MaxValue && d > max))
                        {
                            string message = "Decimal Number must be between " + min + " and " + max;
                            // Only one limit set gives a one-sided message; both set keep the
                            // range text.
                            if (min == Double.MinValue) message = "Decimal Maximum admissible value is " + max;
                            else if (max == Double.MaxValue) message = "Decimal Minimum admissible value is " + min;

                            return new ValidationResult(false, message);
                        }
                    }
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
