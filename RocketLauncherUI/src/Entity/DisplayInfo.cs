/*
 * Describes one display mode as five integers: monitor, width, height, bits per pixel and frame
 * rate. It is read from and written back to a single pipe-separated string. The constructor parses
 * the string straight into the backing fields, so no change events fire during construction. Later
 * changes go through setters that notify only on a real change. For example, "1|1920|1080|32|60"
 * gives monitor 1, width 1920, height 1080, 32 bits and 60 fps, and text turns it back into the
 * same string.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace RocketLauncher.UI.Entity
{
    public class DisplayInfo : INotifyPropertyChanged
    {
        private int _monitor;
        private int _width;
        private int _height;
        private int _bitsPerPixel;
        private int _fps;

        public int monitor
        {
            get { return _monitor; }
            set
            {
                if (_monitor != value)
                {
                    _monitor = value;
                    OnPropertyChanged("monitor");
                }
            }
        }
        public int width
        {
            get { return _width; }
            set
            {
                if (_width != value)
                {
                    _width = value;
                    OnPropertyChanged("width");
                }
            }
        }
        public int height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    OnPropertyChanged("height");
                }
            }
        }
        public int bitsPerPixel
        {
            get { return _bitsPerPixel; }
            set
            {
                if (_bitsPerPixel != value)
                {
                    _bitsPerPixel = value;
                    OnPropertyChanged("bitsPerPixel");
                }
            }
        }
        public int fps
        {
            get { return _fps; }
            set
            {
                if (_fps != value)
                {
                    _fps = value;
                    OnPropertyChanged("fps");
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read in the same order parseInfo expects. Values parsed from padded
        /// input such as "01" come back normalized as "1".
        /// </summary>
        public string text
        {
            get
            {
                return monitor + "|" + width + "|" + height + "|" + bitsPerPixel + "|" + fps;
            }
        }

        /// <summary>
        /// All fields stay 0 when the string does not split into exactly five pieces.
        /// </summary>
        public DisplayInfo(string info)
        {
            parseInfo(info);
        }

        private void parseInfo(string info)
        {
            // A null info throws NullReferenceException here. An empty string splits into one
            // piece, so it fails the count check and leaves the zeros.
            var displaypieces = info.Split('|');
            // Any other piece count, such as "1|1920|1080", is skipped entirely rather than partly
            // applied, so no field is ever set from a misaligned position.
            if (displaypieces.Count() == 5)
            {
                // int.Parse throws FormatException on a non-numeric piece. Fields written before
                // the failing piece keep their new values, but the constructor itself throws.
                _monitor = int.Parse(displaypieces[0]);
                _width = int.Parse(displaypieces[1]);
                _height = int.Parse(displaypieces[2]);
                _bitsPerPixel = int.Parse(displaypieces[3]);
                _fps = int.Parse(displaypieces[4]);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string property)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
