/*
 * Holds one set of text layout and font settings, shows them to a WPF UI, saves them to an INI
 * file and turns them into a compact space-separated options string and back. Every property
 * setter funnels through NotifyPropertyChanged, so loading from INI and parsing an options string
 * both fire change notifications just as user edits do. getOptionsString and parseOptions use the
 * same token vocabulary: prefixed numbers such as w, h, x, y, s and r, a c colour token, and bare
 * keywords for alignment and style. Dimensions may hold several '|'-separated values, and each
 * value's unit comes from a primary or secondary unit property depending on its position.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using RocketLauncher.UI.Ini;
using System.IO;
using RocketLauncher.UI.Validation;
using System.Windows.Controls;
using System.Windows;
using RocketLauncher.UI.Util;

namespace RocketLauncher.UI.Entity
{
    /// <summary>
    /// Bindable model whose string properties hold the raw codes that the option collections and
    /// the options-string methods compare against, such as "LEFT", "VCENTER" or "p", rather than
    /// display labels.
    /// </summary>
    public class TextOptions : INotifyPropertyChanged
    {
        #region Private Variables
        
        /// <summary>
        /// Width, Height, X and Y store one or more positive integers joined by '|', for example
        /// "100|50", kept as text so that several values survive a round trip through the INI file.
        /// </summary>
        private String _Width;
        /// <summary>
        /// Unit of the first value in the '|' list for this dimension; "p" is written into the
        /// options string and "px" is left out.
        /// </summary>
        private String _WidthUnit;
        /// <summary>
        /// Unit shared by the second and every later value in the '|' list, so a list of three
        /// values cannot give its third entry a unit of its own.
        /// </summary>
        private String _WidthUnit2;

        private String _Height;
        private String _HeightUnit;
        private String _HeightUnit2;

        private String _X;
        private String _XUnit;
        private String _XUnit2;

        private String _Y;
        private String _YUnit;
        private String _YUnit2;

        /// <summary>
        /// Alignment and style fields hold the upper-case codes also used as the first argument of
        /// the combo box items built in the constructor.
        /// </summary>
        private String _hAlignment;
        private String _vAlignment;

        private String _FontStyle;

        private String _Color;

        /// <summary>
        /// Quality holds a single integer as text, and parseOptions only accepts 0 to 4; FontSize
        /// may hold several '|'-separated integers like the dimensions.
        /// </summary>
        private String _Quality;
        private String _FontSize;

        private Boolean _Underline;
        private Boolean _Strikeout;
        private Boolean _NoWrap;

        /// <summary>
        /// When true, getOptionsString returns only "use_global" and ignores every other property;
        /// saveToIni and loadFromIni do not write or read it.
        /// </summary>
        private Boolean _UseGlobal;

        #endregion

        #region Private Events
        
        /// <summary>
        /// Backing delegate for the public PropertyChanged event; the explicit add and remove
        /// accessors below forward to it so NotifyPropertyChanged can invoke it directly.
        /// </summary>
        private event PropertyChangedEventHandler PropertyChangedEvent;

        #endregion

        #region Public Event Handlers

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { PropertyChangedEvent += value; }
            remove { PropertyChangedEvent -= value; }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Choice lists for combo boxes, built once in the constructor; their setters are private,
        /// so bindings see the same instances for the life of the object.
        /// </summary>
        public ObservableCollection<ComboBoxItemString> unit_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> halignment_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> valignment_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> fontstyle_options { get; private set; }
        public ObservableCollection<ComboBoxItemString> quality_options { get; private set; }

        public string Width
        {
            get { return _Width; }
            set
            {
                // The null check means assigning null leaves the old value in place, so a null
                // read from the INI file cannot clear a field, while an empty string is accepted
                // and stored.
                if (value != null && _Width != value)
                {
                    _Width = value;
                    NotifyPropertyChanged("Width");
                }
            }
        }

        public string WidthUnit
        {
            get { return _WidthUnit; }
            set
            {
                if (value != null && _WidthUnit != value)
                {
                    _WidthUnit = value;
                    NotifyPropertyChanged("WidthUnit");
                }
            }
        }

        public string WidthUnit2
        {
            get { return _WidthUnit2; }
            set
            {
                if (value != null && _WidthUnit2 != value)
                {
                    _WidthUnit2 = value;
                    NotifyPropertyChanged("WidthUnit2");
                }
            }
        }

        public string Height
        {
            get { return _Height; }
            set
            {
                if (value != null && _Height != value)
                {
                    _Height = value;
                    NotifyPropertyChanged("Height");
                }
            }
        }

        public string HeightUnit
        {
            get { return _HeightUnit; }
            set
            {
                if (value != null && _HeightUnit != value)
                {
                    _HeightUnit = value;
                    NotifyPropertyChanged("HeightUnit");
                }
            }
        }

        public string HeightUnit2
        {
            get { return _HeightUnit2; }
            set
            {
                if (value != null && _HeightUnit2 != value)
                {
                    _HeightUnit2 = value;
                    NotifyPropertyChanged("HeightUnit2");
                }
            }
        }

        public string X
        {
            get { return _X; }
            set
            {
                if (value != null && _X != value)
                {
                    _X = value;
                    NotifyPropertyChanged("X");
                }
            }
        }

        public string XUnit
        {
            get { return _XUnit; }
            set
            {
                if (value != null && _XUnit != value)
                {
                    _XUnit = value;
                    NotifyPropertyChanged("XUnit");
                }
            }
        }

        public string XUnit2
        {
            get { return _XUnit2; }
            set
            {
                if (value != null && _XUnit2 != value)
                {
                    _XUnit2 = value;
                    NotifyPropertyChanged("XUnit2");
                }
            }
        }

        public string Y
        {
            get { return _Y; }
            set
            {
                if (value != null && _Y != value)
                {
                    _Y = value;
                    NotifyPropertyChanged("Y");
                }
            }
        }

        public string YUnit
        {
            get { return _YUnit; }
            set
            {
                if (value != null && _YUnit != value)
                {
                    _YUnit = value;
                    NotifyPropertyChanged("YUnit");
                }
            }
        }

        public string YUnit2
        {
            get { return _YUnit2; }
            set
            {
                if (value != null && _YUnit2 != value)
                {
                    _YUnit2 = value;
                    NotifyPropertyChanged("YUnit2");
                }
            }
        }

        public string hAlignment
        {
            get { return _hAlignment; }
            set
            {
                if (value != null && _hAlignment != value)
                {
                    _hAlignment = value;
                    NotifyPropertyChanged("hAlignment");
                }
            }
        }

        public string vAlignment
        {
            get { return _vAlignment; }
            set
            {
                if (value != null && _vAlignment != value)
                {
                    _vAlignment = value;
                    NotifyPropertyChanged("vAlignment");
                }
            }
        }

        public string FontStyle
        {
            get { return _FontStyle; }
            set
            {
                if (value != null && _FontStyle != value)
                {
                    _FontStyle = value;
                    NotifyPropertyChanged("FontStyle");
                }
            }
        }

        public string Color
        {
            get { return _Color; }
            set
            {
                if (value != null && _Color != value)
                {
                    _Color = value;
                    NotifyPropertyChanged("Color");
                }
            }
        }

        public string Quality
        {
            get { return _Quality; }
            set
            {
                if (value != null && _Quality != value)
                {
                    _Quality = value;
                    NotifyPropertyChanged("Quality");
                }
            }
        }

        public string FontSize
        {
            get { return _FontSize; }
            set
            {
                if (value != null && _FontSize != value)
                {
                    _FontSize = value;
                    NotifyPropertyChanged("FontSize");
                }
            }
        }

        /// <summary>
        /// Boolean setters have no null guard and raise PropertyChanged only when the value
        /// actually flips.
        /// </summary>
        public Boolean Underline
        {
            get { return _Underline; }
            set
            {
                if (_Underline != value)
                {
                    _Underline = value;
                    NotifyPropertyChanged("Underline");
                }
            }
        }

        public Boolean Strikeout
        {
            get { return _Strikeout; }
            set
            {
                if (_Strikeout != value)
                {
                    _Strikeout = value;
                    NotifyPropertyChanged("Strikeout");
                }
            }
        }

        public Boolean NoWrap
        {
            get { return _NoWrap; }
            set
            {
                if (_NoWrap != value)
                {
                    _NoWrap = value;
                    NotifyPropertyChanged("NoWrap");
                }
            }
        }

        public Boolean UseGlobal
        {
            get { return _UseGlobal; }
            set
            {
                if (_UseGlobal != value)
                {
                    _UseGlobal = value;
                    NotifyPropertyChanged("UseGlobal");
                }
            }
        }

        #endregion

        #region Constructors
        
        /// <summary>
        /// Fills the five option collections; the string properties themselves start out null, so
        /// getOptionsString yields an empty string for a new instance.
        /// </summary>
        public TextOptions()
        {
            // Only two unit codes exist: "p", shown as "%", is appended to values in the options
            // string, while "px" is the unit that stays implicit.
            this.unit_options = new ObservableCollection<ComboBoxItemString>() { 
                new ComboBoxItemString("p","%"),
                new ComboBoxItemString("px","px")
            };

            // The leading empty item lets the user clear the alignment; an empty hAlignment makes
            // getOptionsString emit no horizontal token.
            this.halignment_options = new ObservableCollection<ComboBoxItemString>() { 
                new ComboBoxItemString("","") ,
                new ComboBoxItemString("LEFT","Left"), 
                new ComboBoxItemString("RIGHT","Right"), 
                new ComboBoxItemString("CENTER","Center"), 
                new ComboBoxItemString("NEAR","Near"), 
                new ComboBoxItemString("FAR","Far"), 
                new ComboBoxItemString("CENTRE","Centre")
            };

            // Vertical codes carry a V prefix where needed ("VCENTER", "VCENTRE") so that they
            // stay distinct from the horizontal "CENTER" and "CENTRE" codes.
            this.valignment_options = new ObservableCollection<ComboBoxItemString>() { 
                new ComboBoxItemString("","") ,
                new ComboBoxItemString("UP","Up"),
                new ComboBoxItemString("DOWN","Down"),
                new ComboBoxItemString("VCENTER","Center"),
                new ComboBoxItemString("TOP","Top"),
                new ComboBoxItemString("BOTTOM","Bottom"),
                new ComboBoxItemString("VCENTRE","Centre")
            };

            this.fontstyle_options = new ObservableCollection<ComboBoxItemString>() { 
                new ComboBoxItemString("","") ,
                new ComboBoxItemString("BOLD","Bold"),
                new ComboBoxItemString("BOLDITALIC","BoldItalic"),
                new ComboBoxItemString("ITALIC","Italic"),
                new ComboBoxItemString("REGULAR","Regular")
            };

            // The first argument is the Quality value itself, 0 to 4, which matches the range
            // parseOptions enforces for the r token.
            this.quality_options = new ObservableCollection<ComboBoxItemString>() { 
                new ComboBoxItemString("","") ,
                new ComboBoxItemString("0","0 - SystemDefault"),
                new ComboBoxItemString("1","1 - SingleBitPerPixelGridFit"),
                new ComboBoxItemString("2","2 - SingleBitPerPixel"),
                new ComboBoxItemString("3","3 - AntiAliasGridFit"),
                new ComboBoxItemString("4","4 - AntiAlias")
            };
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Writes 21 keys to the "Text Options" section without checking whether the file exists;
        /// strings are written as they are, and booleans are written as lowercase "true" or
        /// "false".
        /// </summary>
        public void saveToIni(string iniPath)
        {
            IniFile ini = new IniFile(iniPath);
            ini.IniWriteValue("Text Options", "Width", Width);
            ini.IniWriteValue("Text Options", "WidthUnit", WidthUnit);
            ini.IniWriteValue("Text Options", "WidthUnit2", WidthUnit2);
            ini.IniWriteValue("Text Options", "Height", Height);
            ini.IniWriteValue("Text Options", "HeightUnit", HeightUnit);
            ini.IniWriteValue("Text Options", "HeightUnit2", HeightUnit2);
            ini.IniWriteValue("Text Options", "X", X);
            ini.IniWriteValue("Text Options", "XUnit", XUnit);
            ini.IniWriteValue("Text Options", "XUnit2", XUnit2);
            ini.IniWriteValue("Text Options", "Y", Y);
            ini.IniWriteValue("Text Options", "YUnit", YUnit);
            ini.IniWriteValue("Text Options", "YUnit2", YUnit2);
            ini.IniWriteValue("Text Options", "hAlignment", hAlignment);
            ini.IniWriteValue("Text Options", "vAlignment", vAlignment);
            ini.IniWriteValue("Text Options", "FontStyle", FontStyle);
            ini.IniWriteValue("Text Options", "Color", Color);
            ini.IniWriteValue("Text Options", "Quality", Quality);
            ini.IniWriteValue("Text Options", "FontSize", FontSize);
            ini.IniWriteValue("Text Options", "Underline", Underline ? "true" : "false");
            ini.IniWriteValue("Text Options", "Strikeout", Strikeout ? "true" : "false");
            ini.IniWriteValue("Text Options", "NoWrap", NoWrap ? "true" : "false");
        }

        /// <summary>
        /// Reads back the same 21 keys written by saveToIni; every assignment goes through the
        /// property setters, so each changed value raises PropertyChanged.
        /// </summary>
        public void loadFromIni(string iniPath)
        {
            // A missing file leaves every property untouched instead of resetting it.
            if (File.Exists(iniPath))
            {
                IniFile ini = new IniFile(iniPath);

                // String reads pass through null-guarded setters, so if a read returns null the
                // property keeps its previous value.
                Width = ini.IniReadValue("Text Options", "Width");
                WidthUnit = ini.IniReadValue("Text Options", "WidthUnit");
                WidthUnit2 = ini.IniReadValue("Text Options", "WidthUnit2");
                Height = ini.IniReadValue("Text Options", "Height");
                HeightUnit = ini.IniReadValue("Text Options", "HeightUnit");
                HeightUnit2 = ini.IniReadValue("Text Options", "HeightUnit2");
                X = ini.IniReadValue("Text Options", "X");
                XUnit = ini.IniReadValue("Text Options", "XUnit");
                XUnit2 = ini.IniReadValue("Text Options", "XUnit2");
                Y = ini.IniReadValue("Text Options", "Y");
                YUnit = ini.IniReadValue("Text Options", "YUnit");
                YUnit2 = ini.IniReadValue("Text Options", "YUnit2");
                hAlignment = ini.IniReadValue("Text Options", "hAlignment");
                vAlignment = ini.IniReadValue("Text Options", "vAlignment");
                FontStyle = ini.IniReadValue("Text Options", "FontStyle");
                Color = ini.IniReadValue("Text Options", "Color");
                Quality = ini.IniReadValue("Text Options", "Quality");
                FontSize = ini.IniReadValue("Text Options", "FontSize");
                // Only the exact lowercase "true" gives true, so any other text, including "True"
                // or an empty read, sets the flag to false; unlike the strings, these three are
                // always overwritten.
                Underline = ini.IniReadValue("Text Options", "Underline") == "true" ? true : false;
                Strikeout = ini.IniReadValue("Text Options", "Strikeout") == "true" ? true : false;
                NoWrap = ini.IniReadValue("Text Options", "NoWrap") == "true" ? true : false;
            }
        }

        /// <summary>
        /// Builds the options string in a fixed order: w, h, x, y, c, r, s, vertical alignment,
        /// horizontal alignment, font style, Underline, Strikeout, NoWrap. Each token is followed
        /// by a space and the result is trimmed, so unset properties simply leave no token.
        /// </summary>
        public string getOptionsString()
        {
            String options = "";

            // "use_global" replaces the whole string; it is not combined with other tokens.
            if (UseGlobal)
            {
                options = "use_global";
            }
            else
            {
                #region width
                // Each dimension section emits the letter once before the first positive value,
                // then the later values joined by '|'. For example, Width "100|50" with WidthUnit
                // "px" and WidthUnit2 "p" gives "w100|50p".
                if (Width != null && Width.Length > 0)
                {
                    String[] elements = Width.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element in elements)
                    {
                        // int.Parse throws FormatException for any non-numeric element, so Width
                        // must hold only digits and '|'. Empty pieces, such as those from
                        // "100||50", count as 0.
                        int val = (element != null && element.Length > 0) ? int.Parse(element) : 0;
                        // Zero and negative values are skipped without a trace. For "0|50" the 50
                        // becomes the first emitted value, so it gets the "w" prefix and uses
                        // WidthUnit, not WidthUnit2.
                        if (element != null && val > 0)
                        {
                            // The flag, despite its name, only marks that a value has already been
                            // emitted; it picks between prefixing the letter and using the
                            // secondary unit.
                            options += (useWCommand) ? element : "w" + element;

                            String unit = (useWCommand) ? WidthUnit2 : WidthUnit;
                            // Any unit other than "px" is appended after trimming, so "p" turns 50
                            // into "50p"; a null unit appends nothing.
                            if (unit != null && unit.CompareTo("px") != 0)
                            {
                                options += unit.Trim();
                            }
                            options += "|";

                            useWCommand = true;
                        }
                    }
                    // Only when something was emitted is the trailing '|' swapped for the space
                    // separator; if every element was skipped, options is left exactly as it was.
                    if (useWCommand)
                    {
                        options = options.Substring(0, options.Length - 1);
                        options += " ";
                    }
                }
                #endregion

                #region height
                // Same scheme as width, with the "h" prefix and the HeightUnit and HeightUnit2
                // pair.
                if (Height != null && Height.Length > 0)
                {
                    String[] elements = Height.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element in elements)
                    {
                        int val = (element != null && element.Length > 0) ? int.Parse(element) : 0;
                        if (element != null && val > 0)
                        {
                            options += (useWCommand) ? element : "h" + element;

                            String unit = (useWCommand) ? HeightUnit2 : HeightUnit;
                            if (unit != null && unit.CompareTo("px") != 0)
                            {
                                options += unit.Trim();
                            }
                            options += "|";

                            useWCommand = true;
                        }
                    }
                    if (useWCommand)
                    {
                        options = options.Substring(0, options.Length - 1);
                        options += " ";
                    }
                }
                #endregion

                #region x
                // Same scheme as width, with the "x" prefix and the XUnit and XUnit2 pair.
                if (X != null && X.Length > 0)
                {
                    String[] elements = X.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element in elements)
                    {
                        int val = (element != null && element.Length > 0) ? int.Parse(element) : 0;
                        if (element != null && val > 0)
                        {
                            options += (useWCommand) ? element : "x" + element;

                            String unit = (useWCommand) ? XUnit2 : XUnit;
                            if (unit != null && unit.CompareTo("px") != 0)
                            {
                                options += unit.Trim();
                            }
                            options += "|";

                            useWCommand = true;
                        }
                    }
                    if (useWCommand)
                    {
                        options = options.Substring(0, options.Length - 1);
                        options += " ";
                    }
                }
                #endregion

                #region y
                // Same scheme as width, with the "y" prefix and the YUnit and YUnit2 pair.
                if (Y != null && Y.Length > 0)
                {
                    String[] elements = Y.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element in elements)
                    {
                        int val = (element != null && element.Length > 0) ? int.Parse(element) : 0;
                        if (element != null && val > 0)
                        {
                            options += (useWCommand) ? element : "y" + element;

                            String unit = (useWCommand) ? YUnit2 : YUnit;
                            if (unit != null && unit.CompareTo("px") != 0)
                            {
                                options += unit.Trim();
                            }
                            options += "|";

                            useWCommand = true;
                        }
                    }
                    if (useWCommand)
                    {
                        options = options.Substring(0, options.Length - 1);
                        options += " ";
                    }
                }
                #endregion

                // Color is written verbatim after "c" with no check here; parseOptions is where
                // colour text is validated.
                if (Color != null && Color.Length > 0)
                    options += "c" + Color + " ";

                // int.Parse throws on non-numeric Quality text. A negative value parses but fails
                // the test below, so no r token is written.
                int r = (Quality != null && Quality.Length > 0) ? int.Parse(Quality) : 0;
                if (Quality != null && Quality.Length > 0 && r >= 0)
                    options += "r" + Quality + " ";

                #region fontSize
                // Font sizes use the "s" prefix and the same '|' joining, but carry no unit; zero
                // and negative sizes are dropped as in the dimension sections.
                if (FontSize != null && FontSize.Length > 0)
                {
                    String[] elements = FontSize.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element in elements)
                    {
                        int val = (element != null && element.Length > 0) ? int.Parse(element) : 0;
                        if (element != null && val > 0)
                        {
                            options += (useWCommand) ? element : "s" + element;

                            options += "|";

                            useWCommand = true;
                        }
                    }
                    if (useWCommand)
                    {
                        options = options.Substring(0, options.Length - 1);
                        options += " ";
                    }
                }
                #endregion

                // Turns the stored upper-case code back into the mixed-case keyword; parseOptions
                // upper-cases it again, so "VCENTER" survives a round trip as "vCenter". Unknown
                // codes emit nothing.
                if (vAlignment != null && vAlignment.Length > 0)
                {
                    if (vAlignment.CompareTo("TOP") == 0)
                        options += "Top ";
                    else if (vAlignment.CompareTo("UP") == 0)
                        options += "Up ";
                    else if (vAlignment.CompareTo("BOTTOM") == 0)
                        options += "Bottom ";
                    else if (vAlignment.CompareTo("DOWN") == 0)
                        options += "Down ";
                    else if (vAlignment.CompareTo("VCENTER") == 0)
                        options += "vCenter ";
                    else if (vAlignment.CompareTo("VCENTRE") == 0)
                        options += "vCentre ";
                }

                // Horizontal codes map to keywords the same way; an unrecognised value is left
                // out.
                if (hAlignment != null && hAlignment.Length > 0)
                {
                    if (hAlignment.CompareTo("FAR") == 0)
                        options += "Far ";
                    else if (hAlignment.CompareTo("RIGHT") == 0)
                        options += "Right ";
                    else if (hAlignment.CompareTo("NEAR") == 0)
                        options += "Near ";
                    else if (hAlignment.CompareTo("LEFT") == 0)
                        options += "Left ";
                    else if (hAlignment.CompareTo("CENTER") == 0)
                        options += "Center ";
                    else if (hAlignment.CompareTo("CENTRE") == 0)
                        options += "Centre ";
                }

                // Only the four known style codes produce a token; an empty or unknown FontStyle
                // writes nothing.
                if (FontStyle != null && FontStyle.Length > 0)
                {
                    if (FontStyle.CompareTo("REGULAR") == 0)
                        options += "Regular ";
                    else if (FontStyle.CompareTo("BOLD") == 0)
                        options += "Bold ";
                    else if (FontStyle.CompareTo("ITALIC") == 0)
                        options += "Italic ";
                    else if (FontStyle.CompareTo("BOLDITALIC") == 0)
                        options += "BoldItalic ";
                }

                // The flags are emitted as bare keywords; a false flag writes nothing, so
                // parseOptions never needs to read a negative form.
                if (Underline)
                    options += "Underline ";

                if (Strikeout)
                    options += "Strikeout ";

                if (NoWrap)
                    options += "NoWrap ";

            }

            // Trim removes the trailing separator left by the last token and yields "" when
            // nothing was emitted.
            return options.Trim();
        }

        /// <summary>
        /// Reads tokens from an options string into the properties and returns every problem as
        /// "\r\n"-terminated lines; an empty result means no errors were found. Valid tokens are
        /// applied even when others fail, and a null argument throws on the first Trim call.
        /// </summary>
        public string parseOptions(string options)
        {
            String error = "";

            // Blank input returns at once with no error and changes no property.
            if (options.Trim().Length == 0)
                return error;

            String str = options.Trim();
            // Splitting on single spaces means two spaces in a row produce an empty token, which
            // falls through to the final branch and adds "Invalid Option " to the result.
            String[] elements = str.Split(' ');

            // These flags make only the first alignment or style token count; later ones add an
            // error line and leave the first value in place.
            Boolean hAnchorFound = false;
            Boolean vAnchorFound = false;
            Boolean fontStyleFound = false;

            foreach (string element in elements)
            {
                String tmp = element.Trim();
                // "use_global" is matched case-sensitively, while every other keyword is compared
                // after ToUpper. Keywords are tested before the single-letter prefixes, so
                // "Right", "Regular", "Center" and "Strikeout" never reach the R, C or S branches.
                if (tmp.CompareTo("use_global") == 0)
                {
                    UseGlobal = true;    
                }
                else if (tmp.ToUpper().CompareTo("TOP") == 0 || tmp.ToUpper().CompareTo("UP") == 0 || tmp.ToUpper().CompareTo("BOTTOM") == 0 || tmp.ToUpper().CompareTo("DOWN") == 0 || tmp.ToUpper().CompareTo("VCENTER") == 0 || tmp.ToUpper().CompareTo("VCENTRE") == 0)
                {
                    // Stores the upper-cased token, which is exactly one of the vertical codes in
                    // valignment_options.
                    if (vAnchorFound)
                    {
                        error += "You can only select one of Top/Up/Bottom/Down/vCenter/vCentre Options \r\n";
                    }
                    else
                    {
                        vAlignment = tmp.ToUpper();
                        vAnchorFound = true;
                    }
                }
                else if (tmp.ToUpper().CompareTo("FAR") == 0 || tmp.ToUpper().CompareTo("RIGHT") == 0 || tmp.ToUpper().CompareTo("NEAR") == 0 || tmp.ToUpper().CompareTo("LEFT") == 0 || tmp.ToUpper().CompareTo("CENTER") == 0 || tmp.ToUpper().CompareTo("CENTRE") == 0)
                {
                    // Stores the upper-cased token, matching a code in halignment_options.
                    if (hAnchorFound)
                    {
                        error += "You can only select one of Far/Right/Near/Left/Center/Centre Options \r\n";
                    }
                    else
                    {
                        hAlignment = tmp.ToUpper();
                        hAnchorFound = true;
                    }
                }
                else if (tmp.ToUpper().CompareTo("REGULAR") == 0)
                {
                    // Each style branch stores the canonical upper-case code and shares
                    // fontStyleFound with the other three, so "Bold Italic" sets BOLD and reports
                    // an error for Italic rather than combining them.
                    if (fontStyleFound)
                        error += "You can only select one of Regular/Bold/Italic/BoldItalic Options \r\n";
                    else
                    {
                        FontStyle = "REGULAR";
                        fontStyleFound = true;
                    } 
                }
                else if (tmp.ToUpper().CompareTo("BOLD") == 0)
                {
                    if (fontStyleFound)
                        error += "You can only select one of Regular/Bold/Italic/BoldItalic Options \r\n";
                    else
                    {
                        FontStyle = "BOLD";
                        fontStyleFound = true;
                    } 
                }
                else if (tmp.ToUpper().CompareTo("ITALIC") == 0)
                {
                    if (fontStyleFound)
                        error += "You can only select one of Regular/Bold/Italic/BoldItalic Options \r\n";
                    else
                    {
                        FontStyle = "ITALIC";
                        fontStyleFound = true;
                    } 
                }
                else if (tmp.ToUpper().CompareTo("BOLDITALIC") == 0)
                {
                    if (fontStyleFound)
                        error += "You can only select one of Regular/Bold/Italic/BoldItalic Options \r\n";
                    else
                    {
                        FontStyle = "BOLDITALIC";
                        fontStyleFound = true;
                    } 
                }
                else if (tmp.ToUpper().CompareTo("UNDERLINE") == 0)
                {
                    // Flags are only ever set to true here; an options string without the keyword
                    // does not clear a flag that is already set.
                    Underline = true;
                }
                else if (tmp.ToUpper().CompareTo("STRIKEOUT") == 0)
                {
                    Strikeout = true;
                }
                else if (tmp.ToUpper().CompareTo("NOWRAP") == 0)
                {
                    NoWrap = true;
                }
                else if (tmp.ToUpper().StartsWith("W"))
                {
                    // Drops the letter and splits the rest on '|'. For "w100|50p": "100" gets
                    // WidthUnit, "50p" sets WidthUnit2 to "p", and Width becomes "100|50" after
                    // the final trim.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    String[] elements1 = str1.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element1 in elements1)
                    {
                        String tmp1 = element1;

                        // The "p" suffix is matched case-sensitively, so "50P" reaches TryParse
                        // unchanged, fails, and is reported as an invalid width.
                        if (tmp1.EndsWith("p"))
                        {
                            tmp1 = tmp1.Substring(0, tmp1.Length - 1);
                            if (useWCommand)
                                WidthUnit2 = "p";
                            else
                                WidthUnit = "p";
                        }

                        int width = 0;
                        // An empty piece, such as the one from a bare "w", or any non-numeric text
                        // fails TryParse and adds an error line.
                        Boolean isId = int.TryParse(tmp1, out width);
                        if (isId)
                        {
                            if (useWCommand)
                            {
                                // "px" is assigned only when no unit is set yet; a unit already
                                // present, including an earlier "p", is kept for values that carry
                                // no suffix.
                                WidthUnit2 = WidthUnit2 == null ? "px" : WidthUnit2;
                            }
                            else
                            {
                                WidthUnit = WidthUnit == null ? "px" : WidthUnit;
                            }

                            // Appends to the current Width, so values already in the property stay
                            // in front. C# string concatenation treats a null Width as empty, so
                            // the first value starts the list.
                            Width += width + "|";
                        }
                        else
                        {
                            error += "Invalid Width Defined \r\n";
                        }
                        // Set after every piece, valid or not, so all pieces after the first use
                        // WidthUnit2 even when the first piece was rejected.
                        useWCommand = true;
                    }
                    // Removes the separator left after the last appended value; an empty Width is
                    // left as it is.
                    if (Width != null && Width.EndsWith("|"))
                        Width = Width.Substring(0, Width.Length - 1);
                }
                else if (tmp.ToUpper().StartsWith("H"))
                {
                    // Height parsing mirrors width, filling Height, HeightUnit and HeightUnit2.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    String[] elements1 = str1.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element1 in elements1)
                    {
                        String tmp1 = element1;

                        if (tmp1.EndsWith("p"))
                        {
                            tmp1 = tmp1.Substring(0, tmp1.Length - 1);
                            if (useWCommand)
                                HeightUnit2 = "p";
                            else
                                HeightUnit = "p";
                        }

                        int width = 0;
                        Boolean isId = int.TryParse(tmp1, out width);
                        if (isId)
                        {
                            if (useWCommand)
                            {
                                HeightUnit2 = HeightUnit2 == null ? "px" : HeightUnit2;
                            }
                            else
                            {
                                HeightUnit = HeightUnit == null ? "px" : HeightUnit;
                            }

                            Height += width + "|";
                        }
                        else
                        {
                            error += "Invalid Height Defined \r\n";
                        }
                        useWCommand = true;
                    }
                    if (Height != null && Height.EndsWith("|"))
                        Height = Height.Substring(0, Height.Length - 1);
                }
                else if (tmp.ToUpper().StartsWith("X"))
                {
                    // X parsing mirrors width, filling X, XUnit and XUnit2.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    String[] elements1 = str1.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element1 in elements1)
                    {
                        String tmp1 = element1;

                        if (tmp1.EndsWith("p"))
                        {
                            tmp1 = tmp1.Substring(0, tmp1.Length - 1);
                            if (useWCommand)
                                XUnit2 = "p";
                            else
                                XUnit = "p";
                        }

                        int width = 0;
                        Boolean isId = int.TryParse(tmp1, out width);
                        if (isId)
                        {
                            if (useWCommand)
                            {
                                XUnit2 = XUnit2 == null ? "px" : XUnit2;
                            }
                            else
                            {
                                XUnit = XUnit == null ? "px" : XUnit;
                            }

                            X += width + "|";
                        }
                        else
                        {
                            error += "Invalid X Coordinate Defined \r\n";
                        }
                        useWCommand = true;
                    }
                    if (X != null && X.EndsWith("|"))
                        X = X.Substring(0, X.Length - 1);
                }
                else if (tmp.ToUpper().StartsWith("Y"))
                {
                    // Y parsing mirrors width, filling Y, YUnit and YUnit2.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    String[] elements1 = str1.Split('|');
                    Boolean useWCommand = false;
                    foreach (string element1 in elements1)
                    {
                        String tmp1 = element1;

                        if (tmp1.EndsWith("p"))
                        {
                            tmp1 = tmp1.Substring(0, tmp1.Length - 1);
                            if (useWCommand)
                                YUnit2 = "p";
                            else
                                YUnit = "p";
                        }

                        int width = 0;
                        Boolean isId = int.TryParse(tmp1, out width);
                        if (isId)
                        {
                            if (useWCommand)
                            {
                                YUnit2 = YUnit2 == null ? "px" : YUnit2;
                            }
                            else
                            {
                                YUnit = YUnit == null ? "px" : YUnit;
                            }

                            Y += width + "|";
                        }
                        else
                        {
                            error += "Invalid Y Coordinate Defined \r\n";
                        }
                        useWCommand = true;
                    }
                    if (Y != null && Y.EndsWith("|"))
                        Y = Y.Substring(0, Y.Length - 1);
                }
                else if (tmp.ToUpper().StartsWith("C"))
                {
                    // The text after "c" is kept in its original case and validated through
                    // ColorValidationRule before it is stored.
                    String str1 = tmp.Substring(1, tmp.Length - 1);

                    ColorValidationRule cvr = new ColorValidationRule();
                    // Validate is called with a null culture; when the result is invalid, its
                    // ErrorContent text becomes the error line and Color keeps its previous value.
                    ValidationResult vr = cvr.Validate(str1, null);
                    if (vr.IsValid)
                    {
                        Color = str1;
                    }
                    else
                    {
                        error += vr.ErrorContent.ToString() + "\r\n";
                    }
                }
                else if (tmp.ToUpper().StartsWith("R"))
                {
                    // Only a whole integer is accepted; a malformed token and an out-of-range
                    // number give different error messages.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    int quality = 0;
                    Boolean isId = int.TryParse(str1, out quality);
                    if (isId)
                    {
                        if (quality < 0 || quality > 4)
                        {
                            error += "Quality must be an integer number between 0 and 4 \r\n";
                        }
                        else
                        {
                            // Stored as the parsed number's text, so "r03" becomes "3", a value
                            // getOptionsString can parse back.
                            Quality = quality.ToString();
                        }
                    }
                    else
                    {
                        error += "Invalid Quality Defined \r\n";
                    }
                }
                else if (tmp.ToUpper().StartsWith("S"))
                {
                    // Font sizes are appended with no unit handling; values of zero or less are
                    // accepted here but getOptionsString leaves them out.
                    String str1 = tmp.Substring(1, tmp.Length - 1);
                    String[] elements1 = str1.Split('|');
                    foreach (string element1 in elements1)
                    {
                        String tmp1 = element1;

                        int fontSize = 0;
                        Boolean isId = int.TryParse(tmp1, out fontSize);
                        if (isId)
                        {
                            // Like the dimensions, sizes are appended after any FontSize already
                            // present.
                            FontSize += fontSize + "|";
                        }
                        else
                        {
                            error += "Invalid Font Size Defined \r\n";
                        }
                    }
                    if (FontSize != null && FontSize.EndsWith("|"))
                        FontSize = FontSize.Substring(0, FontSize.Length - 1);
                }
                else
                {
                    // Catches every token that matched no keyword or prefix, including the empty
                    // tokens produced by repeated spaces.
                    error += "Invalid Option "+tmp+"\r\n";
                }
            }
            
            // The returned text concatenates all messages in token order; callers detect success
            // by an empty string.
            return error;
        }
        #endregion

        #region Notify Property Changed

        /// <summary>
        /// Invoked by every setter after the backing field changes, with the property name as a
        /// literal, so a renamed property must also have its string updated.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            // The null check skips raising the event when no handler is attached.
            if (PropertyChangedEvent != null)
            {
                PropertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
