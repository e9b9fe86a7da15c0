/*
 * Freezable wrapper around a single BindingTarget dependency property that can hold any object and
 * defaults to null.
 */
using System;
using System.Windows;

namespace RocketLauncher.UI.Validation
{
    public class DataResource : Freezable
    {

        public DataResource()
        {
        }


        public object BindingTarget
        {
            get { return (object)GetValue(BindingTargetProperty); }
            set { SetValue(BindingTargetProperty, value); }
        }

        public static readonly DependencyProperty BindingTargetProperty =
            DependencyProperty.Register("BindingTarget", typeof(object), typeof(DataResource), new UIPropertyMetadata(null));

        protected override Freezable CreateInstanceCore()
        {
            // Freezable copies are created here. Using GetType instead of new DataResource() keeps
            // a subclass's type when cloned, and requires a public parameterless constructor.
            return (Freezable)Activator.CreateInstance(this.GetType());
        }

        protected sealed override void CloneCore(Freezable sourceFreezable)
        {
            base.CloneCore(sourceFreezable);
        }
    }
}
