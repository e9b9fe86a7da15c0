/*
 * A key/value pair for combo boxes in which equality and hashing depend only on KeyString.
 * ToString returns ValueString, so the value is the text shown. For example, ("a","X") equals
 * ("a","Y").
 */
using System.Windows.Media;
namespace RocketLauncher.UI.Util
{
    public class ComboBoxItemString
    {
        public string KeyString { get; set; }

        public string ValueString { get; set; }

        public FontFamily FontFamily { get; set; }

        public ComboBoxItemString()
        {

        }
        public ComboBoxItemString(string ks, string vs)
        {
            KeyString = ks;
            ValueString = vs;
        }

        public override int GetHashCode()
        {
            return KeyString.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a ComboBoxItemString is unequal, and so is null, because the
            // is test is false for null.
            if (obj is ComboBoxItemString)
            {
                ComboBoxItemString f = obj as ComboBoxItemString;
                return KeyString.Equals(f.KeyString);

            }
            else
            {
                return false;
            }
        }

        public override string ToString()
        {
            return ValueString;
        }
    }
}
