/*
 * Draws watermark content at half opacity over a Control as an adorner that ignores mouse input
 * and shows only while the control is visible. The presenter is the adorner's single visual child.
 * It is measured to the control's rendered size and offset by the control's left and top margin
 * plus padding, so it lines up with where the control's content starts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace RocketLauncher.UI.Util
{
    internal class WatermarkAdorner: Adorner
    {
        private readonly ContentPresenter contentPresenter;

        /// <summary>
        /// adornedElement must be a Control, because the Control property casts it without a check.
        /// </summary>
        public WatermarkAdorner(UIElement adornedElement, object watermark) :
            base(adornedElement)
        {
            this.IsHitTestVisible = false;

            contentPresenter = new ContentPresenter();
            contentPresenter.Content = watermark;
            contentPresenter.Opacity = 0.5;
            contentPresenter.Margin = new Thickness(Control.Margin.Left + Control.Padding.Left, Control.Margin.Top + Control.Padding.Top, 0, 0);

            // Items controls other than ComboBox get the watermark centred, for example in the
            // middle of an empty ListBox.
            if (Control is ItemsControl && !(Control is ComboBox))
            {
                contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            Binding binding = new Binding("IsVisible");
            binding.Source = adornedElement;
            binding.Converter = new BooleanToVisibilityConverter();
            this.SetBinding(VisibilityProperty, binding);
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }

        private Control Control
        {
            get
            {
                return (Control)this.AdornedElement;
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            contentPresenter.Measure(Control.RenderSize);
            return Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
