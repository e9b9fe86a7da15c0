/*
 * Observable record of one running process for data binding. Each property setter compares the new
 * value with the stored one. Only on a change does it store the value and raise PropertyChanged
 * with the property's name. The constructor fills name, path and id through those setters. Start
 * time, processor time, parent name and the Process handle keep their defaults until a caller sets
 * them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace RocketLauncher.UI.Entity
{
    /// <summary>
    /// Data relating to running processes
    /// </summary>
    public class ProcessData : INotifyPropertyChanged
    {
        #region Variables

        private string _name;
        /// <summary>
        /// The process id is kept as text, not as a number.
        /// </summary>
        private string _id;
        private string _fullPath;
        private string _parentProcessName;
        private DateTime _startTime;
        private long _totalProcessorTime;
        private Process _processHandle;

        #endregion

        #region Properties

        public string name
        {
            get { return _name; }
            set
            {
                // String != compares contents, so assigning an equal string raises no event.
                if (_name != value)
                {
                    _name = value;
                    this.NotifyPropertyChanged("name");
                }
            }
        }

        public string id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    this.NotifyPropertyChanged("id");
                }
            }
        }

        public string fullPath
        {
            get { return _fullPath; }
            set
            {
                if (_fullPath != value)
                {
                    _fullPath = value;
                    this.NotifyPropertyChanged("fullPath");
                }
            }
        }

        public string parentProcessName
        {
            get { return _parentProcessName; }
            set
            {
                if (_parentProcessName != value)
                {
                    _parentProcessName = value;
                    this.NotifyPropertyChanged("parentProcessName");
                }
            }
        }

        public DateTime startTime
        {
            get { return _startTime; }
            set
            {
                // DateTime equality compares the tick value only.
                if (_startTime != value)
                {
                    _startTime = value;
                    this.NotifyPropertyChanged("startTime");
                }
            }
        }

        public long totalProcessorTime
        {
            get { return _totalProcessorTime; }
            set
            {
                if (_totalProcessorTime != value)
                {
                    _totalProcessorTime = value;
                    this.NotifyPropertyChanged("totalProcessorTime");
                }
            }
        }

        public Process processHandle
        {
            get { return _processHandle; }
            set
            {
                // Process does not define its own equality, so this compares references: a new
                // Process object for the same process still raises the event.
                if (_processHandle != value)
                {
                    _processHandle = value;
                    this.NotifyPropertyChanged("processHandle");
                }
            }
        }
        #endregion

        #region Class Init
        /// <summary>
        /// No handler can be attached yet, so these assignments raise no events.
        /// </summary>
        public ProcessData(string name, string fullPath, string id)
        {
            this.name = name;
            this.fullPath = fullPath;
            this.id = id;
        }
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notify when a property has changed
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and invoking it would throw
            // NullReferenceException. The name passed must match the property for bindings to
            // refresh it.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
