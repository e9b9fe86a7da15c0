using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace RocketLauncher.UI.Validation
{
    /// <summary>
    /// Checks one integer against min and max. When multipleValueCount is above 1, it checks a list
    /// of integers separated by '|' instead.
    /// </summary>
    public class IntValidationRule : ValidationRule
    {
        private int _min;
        private int _max;
        private bool _globalSystem;
        private bool _allowNull;
        private bool _allowZero;
        private bool _required;
        private int _multipleValueCount;
        private int _minMultipleValueCount;

        /// <summary>
        /// Minimum Admissible Value
        /// </summary>
        public int min
        {
            get
            {
                return _min;
            }
            set
            {
                _min = value;
            }
        }

        /// <summary>
        /// Maximum Admissible value
        /// </summary>
        public int max
        {
            get
            {
                return _max;
            }
            set
            {
                _max = value;
            }
        }

        /// <summary>
        /// Flag set to true if we are in the global config 
        /// and 'use_global' is allowed.
        /// </summary>
        public bool globalSystem
        {
            get
            {
                return _globalSystem;
            }
            set
            {
                _globalSystem = value;
            }
        }

        /// <summary>
        /// Allow Empty string 
        /// </summary>
        public bool allowNull
        {
            get
            {
                return _allowNull;
            }
            set
            {
                _allowNull = value;
            }
        }

        /// <summary>
        /// Allow 0 as a valid value
        /// </summary>
        public bool allowZero
        {
            get
            {
                return _allowZero;
            }
            set
            {
                _allowZero = value;
            }
        }

        /// <summary>
        /// Determines if an empty string invalidates the validation.
        /// This is Set in the XAML code
        /// </summary>
        public bool required
        {
            get
            {
                return _required;
            }
            set
            {
                _required = value;
            }
        }

        /// <summary>
        /// Max counts of numbers split by |
        /// </summary>
        public int multipleValueCount
        {
            get
            {
                return _multipleValueCount;
            }
            set
            {
                _multipleValueCount = value;
            }
        }

        /// <summary>
        /// Min counts of numbers split by |
        /// </summary>
        public int minMultipleValueCount
        {
            get
            {
                return _minMultipleValueCount;
            }
            set
            {
                _minMultipleValueCount = value;
            }
        }

        /// <summary>
        /// int.MinValue and int.MaxValue mean no bound, so a bound set to exactly one of those
        /// values is never enforced.
        /// </summary>
        public IntValidationRule()
        {
            min = int.MinValue;
            max = int.MaxValue;
            required = false;
        }

        public override ValidationResult Validate(object value,
                   System.Globalization.CultureInfo cultureInfo)
        {

            // str keeps surrounding spaces and is used for the not-required empty test.
            // trimmed_str is used for the use_global and allowNull tests.
            string str = value == null ? "" : (String)value;
            string trimmed_str = value == null ? "" : ((String)value).Trim();

            /////
            // If it is being used in the global config 
            // 'use_global' is allowed and we are using it - this validation should pass
            if (!globalSystem && value != null &&
                            trimmed_str.CompareTo("use_global") == 0)
            {
                return new ValidationResult(true, null);
            }
            /////

            int number = 0;

            //If the string is empty and not required it validates
            if (!required && (value == null || str.Length == 0))
            {
                    return new ValidationResult(true, null);
            }

            //If the string is empty and allowNull is true
            if (allowNull && (value == null || trimmed_str.Length == 0))
            {
                // Whitespace-only input passes only through this check. Otherwise it reaches
                // int.TryParse and fails as an invalid number.
                return new ValidationResult(true, null);
            }

            String inputSrt = (String)value;

            List<string> valuesToCheck = new List<string>();

            String[] values;

            // Example: with multipleValueCount 3 and minMultipleValueCount 2, "5|10" and "1|2|3"
            // are accepted, while "5" and "1|2|3|4" are rejected. An empty piece such as the one
            // in "5|" fails parsing.
            if (multipleValueCount > 1) {
                values = inputSrt.Split('|');
                if (values.Length > multipleValueCount)
                    return new ValidationResult(false, "Field must consist of a maximum of "+ multipleValueCount + " decimal numbers split using the | character");
                if (values.Length < minMultipleValueCount)
                    return new ValidationResult(false, "Field must consist of "+ minMultipleValueCount + " decimal numbers split using the | character");

                foreach (var item in values) {
                    valuesToCheck.Add(item);
                   }
            } else {
                // With multipleValueCount at 1 or less the whole text is one number, so any '|'
                // makes it invalid.
                valuesToCheck.Add(inputSrt);
            }

            bool minSet, maxSet;

            string type;

            // Pieces are checked in order and the first bad one decides the message. int.TryParse
            // uses the current culture, not cultureInfo, and accepts a sign and surrounding
            // spaces. allowZero only clears a min failure: with min 1 and allowZero, 0 passes but
            // -1 does not, and max still applies.
            foreach(var item in valuesToCheck) {
                //try to parse the string into an int type
                if (!int.TryParse(item, out number))
                {
                    return new ValidationResult(false, "Invalid Integer number");
                } 
                else
                {


                    //Check value bellow min 
                    minSet = min!=int.MinValue && number < min;

                    //Check value above max
                    maxSet = max!=int.MaxValue && number > max;

                    //Let 0 through, for cases where you have to specify 0
                    //otherwise throw minSet error for 0
                    if (minSet && number == 0 && allowZero )
                        minSet = false;

                    //If either fail Return validation result false
                    if (minSet || maxSet)
                    {
                        // Both bounds fail only when min is above max, and then the max message is
                        // the one reported.
                        type = "Integer Number must be between "+ min +" and "+ max;

                        //check if less than min and bigger than max
                        if (maxSet)
                            type = "Integer Maximum admissible value is "+ max;
                         else if (minSet)
                            type = "Integer Minimum admissible value is "+ min;

                        return new ValidationResult(false, type);
                    }
                }
            }

                //No errors found, return Valid result
                return new ValidationResult(true, null);
        }
    }
}
