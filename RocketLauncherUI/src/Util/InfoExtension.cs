/*
 * XAML markup extension that builds a tooltip from Title and Body. Each value is looked up as a
 * resource key and used verbatim if no resource matches. The results go into an InfoTooltip hosted
 * in a borderless, transparent ToolTip without a shadow.
 */
using RocketLauncher.UI.Controls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace RocketLauncher.UI.Util
{
    public class InfoExtension : MarkupExtension
    {
        public string Title { get; set; }

        public string Body { get; set; }

        public InfoExtension() { }

        public InfoExtension(string title, string body)
        {
            this.Title = title;
            this.Body = body;
        }

        /// <summary>
        /// The XAML parser calls this at each use of the extension, so every use gets a new
        /// control. An empty Title or Body leaves the matching text unset.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            InfoTooltip customControl = new InfoTooltip();

            object resourceResult;

            if (!string.IsNullOrEmpty(this.Title))
            {
                resourceResult = RocketLauncher.Properties.Resources.ResourceManager.GetObject(this.Title);

                if (resourceResult == null)
                {resourceResult = this.Title;}

                // The cast throws if the key names a resource that is not a string.
                customControl.HeaderText = (string)resourceResult;
            }

            if (!string.IsNullOrEmpty(this.Body))
            {
                resourceResult = RocketLauncher.Properties.Resources.ResourceManager.GetObject(this.Body);

                if(resourceResult == null)
                {   resourceResult = this.Body;    }

                customControl.BodyText = (string)resourceResult;
            }

            return new ToolTip()
            {
                HasDropShadow = false,
                BorderThickness = new Thickness(0),
                Background = Brushes.Transparent,
                Content = customControl
            };
        }
    }
}
