using System;
using System.ComponentModel;
using System.Text;
using RocketLauncher.UI.Updater;
using RocketLauncher.UI.Util.Extensions;

namespace RocketLauncher.UI.Application
{
    /// <summary>
    /// The AutoUpdaterForm's listener: keeps what the updater reports as properties the form can
    /// bind to. The updater calls it from its worker thread; plain property changes are safe to
    /// bind from there, so the log is one growing text rather than a collection.
    /// </summary>
    public class AutoUpdaterDefaultImpl : AutoUpdaterListener, INotifyPropertyChanged
    {
        private readonly object logLock = new object();
        private StringBuilder log = new StringBuilder();
        private string _currentMessage = "";
        private double _progress = 0;
        private double _innerProgress = 0;
        private string _downloadSpeed = "";

        #region Public properties

        /// <summary>
        /// Every message added since the last clear, one per line.
        /// </summary>
        public string messages
        {
            get
            {
                lock (logLock)
                {
                    return log.ToString();
                }
            }
        }

        public string currentMessage
        {
            get { return _currentMessage; }
            private set
            {
                _currentMessage = value;
                OnPropertyChanged("currentMessage");
            }
        }

        public double progress
        {
            get { return _progress; }
            private set
            {
                _progress = value;
                OnPropertyChanged("progress");
            }
        }

        public double innerProgress
        {
            get { return _innerProgress; }
            private set
            {
                _innerProgress = value;
                OnPropertyChanged("innerProgress");
            }
        }

        /// <summary>
        /// The last download speed reported, as text such as "1.5 MB/s"; empty while nothing
        /// is downloading.
        /// </summary>
        public string downloadSpeed
        {
            get { return _downloadSpeed; }
            private set
            {
                _downloadSpeed = value;
                OnPropertyChanged("downloadSpeed");
            }
        }

        #endregion

        #region AutoUpdaterListener

        public void setCurrentMessage(string message)
        {
            currentMessage = message;
        }

        public void addNewMessage(string message)
        {
            lock (logLock)
            {
                log.AppendLine(message);
            }
            OnPropertyChanged("messages");
        }

        public void clearMessages()
        {
            lock (logLock)
            {
                log.Clear();
            }
            OnPropertyChanged("messages");
        }

        public void setProgress(double progress)
        {
            this.progress = progress;
        }

        public void setInnerProgress(double progress)
        {
            innerProgress = progress;
        }

        public void setDownloadSpeed(long downloadSpeed)
        {
            this.downloadSpeed = downloadSpeed > 0 ? downloadSpeed.ToFileSize() + "/s" : "";
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
