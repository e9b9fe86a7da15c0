/*
 * Picks the WPF data template for RomPath items: "ErrorsDataTemplate" when the Error text is
 * non-empty, otherwise "BaseDataTemplate". Any other item falls back to the default selection.
 */
using RocketLauncher.UI.Entity;
using System.Windows;
using System.Windows.Controls;

namespace RocketLauncher.UI.Util
{
    public class ErrorTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var romPath = item as RomPath;
            var element = container as FrameworkElement;

            if (romPath != null && element != null)
            {
                string resourceTemplate = romPath.Error.Length > 0 ? "ErrorsDataTemplate" : "BaseDataTemplate";

                // FindResource searches up from the container's element tree and throws if neither
                // key is defined.
                var template = element.FindResource(resourceTemplate) as DataTemplate;

                return template;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
