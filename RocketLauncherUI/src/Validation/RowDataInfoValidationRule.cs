/*
 * Validates a whole row through its BindingGroup. It collects the Error text of every bound item
 * that implements IDataErrorInfo and fails with all of them joined by ", ". value must be a
 * BindingGroup, or the cast throws.
 */
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Windows.Controls;
using System.Windows.Data;

namespace RocketLauncher.UI.Validation
{
    public class RowDataInfoValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            BindingGroup bindingGroup = (BindingGroup)value;
            // sb stays null until the first error, so a null sb means the row is valid. Errors "A"
            // and "B" yield "A, B".
            StringBuilder sb = null;

            foreach (object item in bindingGroup.Items)
            {
                IDataErrorInfo info = item as IDataErrorInfo;
                if (info != null)
                {
                    if (!string.IsNullOrEmpty(info.Error))
                    {
                        if (sb == null)
                            sb = new StringBuilder();
                        sb.Append((sb.Length != 0 ? ", " : "") + info.Error);
                    }
                }
            }
            if (sb != null)
                return new ValidationResult(false, sb.ToString());

            return ValidationResult.ValidResult;
        }
    }
}
