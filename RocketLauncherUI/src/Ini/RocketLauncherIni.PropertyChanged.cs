/*
 * Raises PropertyChanged with a given property name so subscribers can observe changes to
 * RocketLauncherIni.
 */
using System;
using System.Windows;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace RocketLauncher.UI.Ini
{
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            // The null check skips raising when no handler is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
