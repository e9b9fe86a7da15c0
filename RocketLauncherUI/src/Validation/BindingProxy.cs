/*
 * A Freezable that holds one arbitrary object in its bindable Data dependency property, so a
 * binding can deliver a value to whatever reads the proxy's Data.
 */
using System.Windows;

namespace RocketLauncher.UI.Validation
{
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

        /// <summary>
        /// Freezable requires this factory for cloning and freezing; returning a new BindingProxy
        /// keeps copies of the same type.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion
		
		#region Data
        /// <summary>
        /// Bindable Data got from the DataContext
        /// </summary>
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Registered with a null default, so Data reads null until something sets or binds it.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));
        #endregion
    }
}
