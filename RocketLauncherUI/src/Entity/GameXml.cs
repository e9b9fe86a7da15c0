/*
 * Represents one game entry of a system's game list and can render it as a <game> XML element.
 * Only found raises PropertyChanged; the other properties are plain. updateIndexAndImageTags walks
 * a list in order and marks the first game for each starting character of its description, which
 * the XML output then carries in its index and image attributes.
 */
using RocketLauncher.UI.Ini;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Controls;

namespace RocketLauncher.UI.Entity {
    public class GameXml: IComparable, INotifyPropertyChanged, IEquatable<GameXml> {
        public string name { get; set; }
        public string description { get; set; }
        public string genre { get; set; }
        public string manufacturer { get; set; }
        public string cloneof { get; set; }
        public string steamid { get; set; }
        public string system { get; set; }
        public bool index { get; set; }
        public string image { get; set; }
        private string _found;
        public string found {
            get { return _found; }
            set {
                // Unchanged assignments return early, so no event fires.
                if (_found == value) return;
                _found = value;
                this.OnPropertyChanged("found");
            }
        }
        public long fileSize { get; set; }
        public string rompath { get; set; }
        public GameOptions gameoptions { get; set; }
        
        /// <summary>
        /// steamid defaults to empty; found and image start empty and index false, while
        /// gameoptions and rompath stay null until set.
        /// </summary>
        public GameXml(string name, string description, string genre, string manufacturer, string cloneof, string system, string steamid="") {
            this.name = name;
            this.description = description;
            this.genre = genre;
            this.manufacturer = manufacturer;
            this.cloneof = cloneof;
            this.steamid = steamid;
            this.system = system;
            found = "";
            index = false;
            image = "";
        }

        /** interface IEquatable **/
        public bool Equals(GameXml other) {
            // Both name and system must match exactly, with case counting.
            return (this.name==other.name && this.system==other.system);
        }

        /** interface IComparable **/
        public int CompareTo(object obj) {
            // A null argument sorts before this instance; anything that is not a GameXml throws
            // ArgumentException.
            if (obj == null) return 1;

            GameXml otherGameXml = obj as GameXml;
            if (otherGameXml != null)
                return this.name.CompareTo(otherGameXml.name);
            else
                throw new ArgumentException("Object is not a GameXml");
        }

        /** INotifyPropertyChanged Support **/
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string property) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public string getDefaultStringRepresentation() {
            StringBuilder fileContents = new StringBuilder();
            // index is written as "true" or as an empty attribute, never as "false".
            fileContents.AppendLine("<game name=\"" + (this.name == null ? "" : this.name) + "\" index=\"" + (this.index ? "true" : "") +
              "\" image=\"" + (this.image == null ? "" : this.image) + "\">");

            fileContents.AppendLine("\t<description>" + (this.description == null ? "" : this.description) + "</description>");
            fileContents.AppendLine("\t<cloneof>" + (this.cloneof == null ? "" : this.cloneof) + "</cloneof>");
            // These child tags are emitted empty whatever the object holds, and enabled always
            // reads Yes.
            fileContents.AppendLine("\t<crc></crc>");
            fileContents.AppendLine("\t<manufacturer></manufacturer>");
            fileContents.AppendLine("\t<year></year>");
            fileContents.AppendLine("\t<genre></genre>");
            fileContents.AppendLine("\t<rating></rating>");
            fileContents.AppendLine("\t<enabled>Yes</enabled>");
            fileContents.AppendLine("</game>");
            string xmlStr = fileContents.ToString();
            // The replacement runs over the whole text after assembly, so "A & B" becomes "A &amp;
            // B". A value already holding "&amp;" becomes "&amp;amp;". Other characters are not
            // escaped.
            xmlStr = xmlStr.Replace("&", "&amp;");
            return xmlStr;
        }

        public static void updateIndexAndImageTags(List<GameXml> list) {
            List<string> letterList = new List<string>();
            string firstLetter;
            foreach (GameXml gameXml in list) {
                // Leading spaces are trimmed and the first character taken, whatever it is: "
                // zelda" gives "z" and "1942" gives "1"; a null or blank description gives no
                // character.
                firstLetter = (gameXml.description != null && gameXml.description.Trim().Length>0) ? gameXml.description.Trim().Substring(0, 1) : "";
                // Each entry is reset first, so tags from an earlier run never survive.
                gameXml.image = "";
                gameXml.index = false;
                // Characters are matched ignoring case and the first game wins, so the result
                // depends on list order: for apple, Avocado, banana, apple gets index true and
                // image "a", Avocado gets neither, banana gets "b".
                if (firstLetter.Length > 0 && !letterList.Contains(firstLetter, StringComparer.InvariantCultureIgnoreCase)) {
                    letterList.Add(firstLetter);
                    gameXml.image = firstLetter.ToLower();
                    gameXml.index = true;
                }
            }
        }
        

    }
}
