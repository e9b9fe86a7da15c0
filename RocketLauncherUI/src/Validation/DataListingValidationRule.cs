/*
 * Validates a '|'-separated list by counting its elements against MinValue and MaxValue. Values
 * listed in validText are accepted before the count check. Empty input fails only when ismandatory
 * is set. Emptiness here is tested on the untrimmed length, so a value of spaces counts as one
 * element.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    public class DataListingValidationRule : ValidationRule
    {
        #region Private Properties
        private bool _ismandatory;
        /// <summary>
        /// Both limits are read through intValue on every non-empty value that reaches the count
        /// check, so both must be assigned before such a value is validated.
        /// </summary>
        private RocketLauncher.UI.Util.IntDependencyProperty _MaxValue;
        private RocketLauncher.UI.Util.IntDependencyProperty _MinValue;
        private bool _globalSystem;
        private string _validText;
        #endregion

        #region Public Properties
        public bool ismandatory { get { return _ismandatory; } set { _ismandatory = value; } }
        public RocketLauncher.UI.Util.IntDependencyProperty MaxValue { get { return _MaxValue; } set { _MaxValue = value; } }
        public RocketLauncher.UI.Util.IntDependencyProperty MinValue { get { return _MinValue; } set { _MinValue = value; } }
        public bool globalSystem { get { return _globalSystem; } set { _globalSystem = value; } }
        public string validText { get { return _validText; } set { _validText = value; } }
        #endregion

        public DataListingValidationRule()
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if ((value == null) || ((string)value).Length == 0)
            {
                if (ismandatory)
                {
                    return new ValidationResult(false, "This field cannot be empty");
                }
            }
            else
            {
                string str = (string)value;

                if ((!globalSystem) && (str.Trim().CompareTo("use_global") == 0))
                {
                    return new ValidationResult(true, null);
                }

                // validText is itself a '|' list of exact, case-sensitive values that skip the
                // count check; with validText "none|all", the value "all" passes whatever the
                // limits are.
                if ((validText != null) && validText.Trim().Length > 0)
                {
                    string[] validValues = validText.Split(new char[] { '|' });
                    if(validValues.Contains(str)) return new ValidationResult(true, null);
                }

                string[] values = str.Split(new char[] { '|' }); 
                // A MinValue of 0 or less turns off the lower bound, and a negative MaxValue turns
                // off the upper one. Example: with Min 2 and Max 3, "a|b|c|d" has 4 elements and
                // fails.
                if (((MinValue.intValue > 0) && (values.Length < MinValue.intValue)) || ((MaxValue.intValue >= 0) && (values.Length > MaxValue.intValue)))
                {
                    // The message narrows by case: Min 0 reports only the maximum, Max negative or
                    // Int32.MaxValue reports only the minimum, and equal limits report an exact
                    // count.
                    string message = "Number of Elements must be between " + MinValue.intValue + " and " + MaxValue.intValue;
                    if (MinValue.intValue == 0) message = "Maximum number of Elements must be " + MaxValue.intValue;
                    else if ((MaxValue.intValue < 0) || (MaxValue.intValue == Int32.MaxValue)) message = "Minimum number of Elements must be " + MinValue.intValue;
                    else if (MaxValue.intValue == MinValue.intValue) message = "Number of Elements must be " + MinValue.intValue;

                    return new ValidationResult(false, message);
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
