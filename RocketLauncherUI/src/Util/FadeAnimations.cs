/*
 * Builds the three animation choice lists (layer-3 labels, transition-in and transition-out
 * functions) by scanning the built-in and then the user AutoHotkey fade scripts once, in the
 * constructor. Setting systemname then adds or removes a shared "use_global" choice in all three
 * lists. The GLOBAL system gets no such option, and every other system does. The lists are never
 * cleared, so each instance reflects the scripts as they were when it was built.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using log4net;

namespace RocketLauncher.UI.Util
{
    public class FadeAnimations
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private string folder;
        public string systemname
        {
            get
            {
                return _systemname;
            }
            // Ignores null and unchanged values. Since the field starts as "", the first non-empty
            // name always runs fillListOptions, and until then no list holds the use_global
            // option.
            set
            {
                if (value != null && _systemname != value)
                {
                    _systemname = value;
                    fillListOptions();
                }
            }
        }
        public ObservableCollection<ComboBoxItemString> Layer3Animations { get; private set; }
        public ObservableCollection<ComboBoxItemString> TransitionInAnimations { get; private set; }
        public ObservableCollection<ComboBoxItemString> TransitionOutAnimations { get; private set; }

        string _systemname = "";
        /// <summary>
        /// One shared instance is added to and removed from all three lists.
        /// </summary>
        ComboBoxItemString use_global_object = new ComboBoxItemString("use_global", "use_global");

        public FadeAnimations(string folder)
        {
            this.folder = folder;
            this.Layer3Animations = new ObservableCollection<ComboBoxItemString>();
            this.TransitionInAnimations = new ObservableCollection<ComboBoxItemString>();
            this.TransitionOutAnimations = new ObservableCollection<ComboBoxItemString>();
            addFadeAnimations();
        }

        private void addFadeAnimations()
        {
            string fade_animations_path = this.folder + "/Fade Animations.ahk";
            string user_fade_animations_path = this.folder + "/User Fade Animations.ahk";
            // The built-in file is read first, so its entries come before the user ones. A file
            // that is missing is skipped.
            addCustomFadeAnimations(fade_animations_path);
            addCustomFadeAnimations(user_fade_animations_path);
        }

        private void addCustomFadeAnimations(string path)
        {
            if (File.Exists(path))
            {
                string[] file = File.ReadAllLines(path);
                int currentLine = 0;
                foreach (var originalLine in file)
                {
                    string CurrentLine = originalLine.Trim();
                    // Lines starting with "_" or ";" are skipped.
                    if (!CurrentLine.StartsWith("_") && !CurrentLine.StartsWith(";"))
                    {
                        // A label such as "MyFade:" adds "MyFade" to the layer-3 list.
                        if (CurrentLine.EndsWith(":"))
                        {
                            string op_name = CurrentLine.Substring(0, CurrentLine.Length - 1);
                            this.Layer3Animations.Add(new ComboBoxItemString(op_name, op_name));
                        }
                        else if (CurrentLine.Contains("(") && CurrentLine.Contains(")"))
                        {
                            int is_v1_start = CurrentLine.IndexOf("(");
                            int is_v1_end = CurrentLine.IndexOf(")");
                            // Takes the text between the first "(" and the first ")" with spaces
                            // removed, e.g. "Slide(Direction, Time) {" gives "Direction,Time",
                            // which then matches without regard to case.
                            string is_v1 = CurrentLine.Substring(is_v1_start + 1, is_v1_end - is_v1_start - 1);
                            is_v1 = is_v1.Replace(" ", "");
                            if (is_v1.ToUpper().CompareTo("DIRECTION,TIME") == 0)
                            {
                                // A function body may open on the same line or on the next
                                // non-empty line. The currentLine counter moves on for every line,
                                // skipped ones included, so it stays equal to the array index used
                                // here.
                                if (CurrentLine.EndsWith("{") || findNextNonEmptyLine(file, currentLine).CompareTo("{") == 0)
                                {
                                    // The text before "(" is not trimmed, so "Slide
                                    // (Direction,Time)" yields "Slide ".
                                    string txt = CurrentLine.Substring(0, is_v1_start);
                                    if (txt.ToUpper().Contains("FADEOUT"))
                                    {
                                        TransitionOutAnimations.Add(new ComboBoxItemString(txt, txt));
                                    }
                                    else if (txt.ToUpper().Contains("FADEIN"))
                                    {
                                        TransitionInAnimations.Add(new ComboBoxItemString(txt, txt));
                                    }
                                    else
                                    {
                                        // A name containing neither FADEIN nor FADEOUT, such as
                                        // "Slide", is offered for both directions.
                                        TransitionInAnimations.Add(new ComboBoxItemString(txt, txt));
                                        TransitionOutAnimations.Add(new ComboBoxItemString(txt, txt));
                                    }
                                }
                            }
                        }
                    }
                    currentLine++;
                }
            }
        }

        /// <summary>
        /// Returns the next trimmed non-empty line, or "" when the end of the file is reached.
        /// </summary>
        private string findNextNonEmptyLine(string[] originalFile, int currentLine)
        {
            string nextLine = "";
            for (int i = currentLine + 1; i < originalFile.Length; i++)
            {
                string CurrentLine = originalFile[i].Trim();
                if (CurrentLine.Length > 0)
                {
                    nextLine = CurrentLine;
                    break;
                }
            }
            return nextLine;
        }

        private bool isGlobalSystem()
        {
            return systemname.ToUpper().CompareTo("GLOBAL") == 0;
        }

        /// <summary>
        /// Runs only when systemname changes. Re-adding the item places it at the end of each list.
        /// </summary>
        private void fillListOptions()
        {
            if (isGlobalSystem())
            {
                if (this.Layer3Animations.Contains(use_global_object))
                {
                    this.Layer3Animations.Remove(use_global_object);
                }
                if (this.TransitionInAnimations.Contains(use_global_object))
                {
                    this.TransitionInAnimations.Remove(use_global_object);
                }
                if (this.TransitionOutAnimations.Contains(use_global_object))
                {
                    this.TransitionOutAnimations.Remove(use_global_object);
                }
            }
            else
            {
                if (!this.Layer3Animations.Contains(use_global_object))
                {
                    this.Layer3Animations.Add(use_global_object);
                }
                if (!this.TransitionInAnimations.Contains(use_global_object))
                {
                    this.TransitionInAnimations.Add(use_global_object);
                }
                if (!this.TransitionOutAnimations.Contains(use_global_object))
                {
                    this.TransitionOutAnimations.Add(use_global_object);
                }
            }
        }
    }
}
