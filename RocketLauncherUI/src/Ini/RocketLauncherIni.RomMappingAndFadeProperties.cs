/*
 * Exposes settings from the Rom Mapping, Statistics and Fade sections of an ini file as string
 * properties that UI code can bind to. Every getter returns its in-memory backing field. Every
 * setter ignores null or unchanged input; otherwise it stores the value, writes it through
 * inif.IniWriteValue under a fixed section and key, and then calls NotifyPropertyChanged with the
 * property's own name. The field must be assigned before the write, because the write reads the
 * value back through the getter. The notification comes last, so a listener that reads the
 * property sees the new value. Nothing here reads the file back.
 */
using System.ComponentModel;

namespace RocketLauncher.UI.Ini
{
    /// <summary>
    /// Provides an object-oriented, data-bindable object wrapper around the settings ini file.
    /// </summary>
    public partial class RocketLauncherIni : INotifyPropertyChanged
    {
        // Rom Mapping

        public string rommappinghideparent
        {
            // The getter returns only the cached field and never touches the ini file. A binding
            // therefore sees the value last stored in the field, even if the file on disk has
            // since changed.
            get { return _rommappinghideparent; }
            // The null test comes first, so null is discarded before any comparison; assigning
            // null leaves the old value in place with no write and no notification. The field is
            // assigned before IniWriteValue because the third argument reads rommappinghideparent,
            // which returns that field; swapping those two steps would write the previous value.
            set { if (value != null && _rommappinghideparent != value) { _rommappinghideparent = value; inif.IniWriteValue("Rom Mapping", "Hide_Parent", rommappinghideparent); NotifyPropertyChanged("rommappinghideparent"); } }
        }
        /// <summary>
        /// Still in the "Rom Mapping" section. Its setter writes the key Game_Name_Text_Font there,
        /// so the property name and the key differ only in spelling style.
        /// </summary>
        public string rommappinggamenametextfont
        {
            get { return _rommappinggamenametextfont; }
            // String != compares by value and is case-sensitive. Changing "abc" to "ABC" counts as
            // a change and triggers a write and a notification, while assigning an equal string
            // does neither.
            set { if (value != null && _rommappinggamenametextfont != value) { _rommappinggamenametextfont = value; inif.IniWriteValue("Rom Mapping", "Game_Name_Text_Font", rommappinggamenametextfont); NotifyPropertyChanged("rommappinggamenametextfont"); } }
        }
        public string rommappinggamenametextoptions
        {
            get { return _rommappinggamenametextoptions; }
            // Empty strings pass the null check. Assigning "" over a non-empty value stores it,
            // writes an empty Game_Name_Text_Options entry to the file and notifies listeners.
            // Only null is treated as "no change".
            set { if (value != null && _rommappinggamenametextoptions != value) { _rommappinggamenametextoptions = value; inif.IniWriteValue("Rom Mapping", "Game_Name_Text_Options", rommappinggamenametextoptions); NotifyPropertyChanged("rommappinggamenametextoptions"); } }
        }

        // Statistics
        public string statisticsenabled
        {
            get { return _statisticsenabled; }
            // This is the only property here that writes to the "Statistics" section. The setter
            // does no parsing, so any text is stored and written exactly as given.
            set { if (value != null && _statisticsenabled != value) { _statisticsenabled = value; inif.IniWriteValue("Statistics", "Statistics_Enabled", statisticsenabled); NotifyPropertyChanged("statisticsenabled"); } }
        }
        // Fade
        public string fadein
        {
            get { return _fadein; }
            // fadein starts a run of properties that all write to the "Fade" section. The TEXT,
            // LAYERS and BAR labels below only group the code; they do not change the section name
            // passed to IniWriteValue.
            set { if (value != null && _fadein != value) { _fadein = value; inif.IniWriteValue("Fade", "Fade_In", fadein); NotifyPropertyChanged("fadein"); } }
        }
        public string fadeout
        {
            get { return _fadeout; }
            // Trace: with _fadeout holding "true", assigning "false" sets the field to "false",
            // calls IniWriteValue("Fade", "Fade_Out", "false"), then notifies "fadeout". Assigning
            // "false" a second time stops at the inequality test.
            set { if (value != null && _fadeout != value) { _fadeout = value; inif.IniWriteValue("Fade", "Fade_Out", fadeout); NotifyPropertyChanged("fadeout"); } }
        }
        public string fadeoutextrascreen
        {
            get { return _fadeoutextrascreen; }
            // The key Fade_Out_Extra_Screen is the only link between this property and the file.
            // Editing the key string redirects the write without changing what bindings call the
            // property.
            set { if (value != null && _fadeoutextrascreen != value) { _fadeoutextrascreen = value; inif.IniWriteValue("Fade", "Fade_Out_Extra_Screen", fadeoutextrascreen); NotifyPropertyChanged("fadeoutextrascreen"); } }
        }
        public string fadeinduration
        {
            get { return _fadeinduration; }
            // Durations are kept as text, not numbers. There is no range or format check, so a
            // value such as "-5" or "abc" is stored and written unchanged; any validation has to
            // happen before the assignment.
            set { if (value != null && _fadeinduration != value) { _fadeinduration = value; inif.IniWriteValue("Fade", "Fade_In_Duration", fadeinduration); NotifyPropertyChanged("fadeinduration"); } }
        }
        public string fadeoutduration
        {
            get { return _fadeoutduration; }
            // Mirrors fadeinduration but writes Fade_Out_Duration. The two are independent, so
            // changing one never writes or notifies for the other.
            set { if (value != null && _fadeoutduration != value) { _fadeoutduration = value; inif.IniWriteValue("Fade", "Fade_Out_Duration", fadeoutduration); NotifyPropertyChanged("fadeoutduration"); } }
        }
        public string fadeindelay
        {
            get { return _fadeindelay; }
            // The delay keys follow the pattern Fade_In_Delay / Fade_Out_Delay, and the exit-delay
            // properties below add _Exit_. Each property maps to exactly one key in the "Fade"
            // section.
            set { if (value != null && _fadeindelay != value) { _fadeindelay = value; inif.IniWriteValue("Fade", "Fade_In_Delay", fadeindelay); NotifyPropertyChanged("fadeindelay"); } }
        }
        public string fadeoutdelay
        {
            get { return _fadeoutdelay; }
            set { if (value != null && _fadeoutdelay != value) { _fadeoutdelay = value; inif.IniWriteValue("Fade", "Fade_Out_Delay", fadeoutdelay); NotifyPropertyChanged("fadeoutdelay"); } }
        }
        public string fadeinexitdelay
        {
            get { return _fadeinexitdelay; }
            // Each successful set performs one IniWriteValue call. Updating several delay
            // properties in a row therefore writes the file once per property, not once for the
            // batch.
            set { if (value != null && _fadeinexitdelay != value) { _fadeinexitdelay = value; inif.IniWriteValue("Fade", "Fade_In_Exit_Delay", fadeinexitdelay); NotifyPropertyChanged("fadeinexitdelay"); } }
        }
        public string fadeoutexitdelay
        {
            get { return _fadeoutexitdelay; }
            set { if (value != null && _fadeoutexitdelay != value) { _fadeoutexitdelay = value; inif.IniWriteValue("Fade", "Fade_Out_Exit_Delay", fadeoutexitdelay); NotifyPropertyChanged("fadeoutexitdelay"); } }
        }
        public string fadeintransanimation
        {
            get { return _fadeintransanimation; }
            // The notification name is a string literal, not derived from the property. It must be
            // edited by hand if the property is renamed, otherwise the write still happens but
            // listeners keyed on the name would not match.
            set { if (value != null && _fadeintransanimation != value) { _fadeintransanimation = value; inif.IniWriteValue("Fade", "Fade_In_Transition_Animation", fadeintransanimation); NotifyPropertyChanged("fadeintransanimation"); } }
        }
        public string fadeouttransanimation
        {
            get { return _fadeouttransanimation; }
            set { if (value != null && _fadeouttransanimation != value) { _fadeouttransanimation = value; inif.IniWriteValue("Fade", "Fade_Out_Transition_Animation", fadeouttransanimation); NotifyPropertyChanged("fadeouttransanimation"); } }
        }
        public string fadefont
        {
            get { return _fadefont; }
            // fadefont writes a single Fade_Font key. The text entries that follow carry their own
            // position and option keys alongside it.
            set { if (value != null && _fadefont != value) { _fadefont = value; inif.IniWriteValue("Fade", "Fade_Font", fadefont); NotifyPropertyChanged("fadefont"); } }
        }
        // TEXT 1
        public string fadetxt1x
        {
            get { return _fadetxt1x; }
            // Fade text 1 is spread across four properties: X, Y, options and the text itself.
            // Each is written as its own key, so changing position and text together causes one
            // write and one notification per assignment.
            set { if (value != null && _fadetxt1x != value) { _fadetxt1x = value; inif.IniWriteValue("Fade", "Fade_Text_1_X", fadetxt1x); NotifyPropertyChanged("fadetxt1x"); } }
        }
        public string fadetxt1y
        {
            get { return _fadetxt1y; }
            set { if (value != null && _fadetxt1y != value) { _fadetxt1y = value; inif.IniWriteValue("Fade", "Fade_Text_1_Y", fadetxt1y); NotifyPropertyChanged("fadetxt1y"); } }
        }
        public string fadetxt1options
        {
            get { return _fadetxt1options; }
            // Options are held as one opaque string. The setter neither splits nor checks it, so
            // its format is whatever the caller assigns.
            set { if (value != null && _fadetxt1options != value) { _fadetxt1options = value; inif.IniWriteValue("Fade", "Fade_Text_1_Options", fadetxt1options); NotifyPropertyChanged("fadetxt1options"); } }
        }
        public string fadetxt1
        {
            get { return _fadetxt1; }
            // The text value itself uses the shorter key Fade_Text_1, without a suffix, while its
            // siblings add _X, _Y and _Options.
            set { if (value != null && _fadetxt1 != value) { _fadetxt1 = value; inif.IniWriteValue("Fade", "Fade_Text_1", fadetxt1); NotifyPropertyChanged("fadetxt1"); } }
        }
        // TEXT 2
        public string fadetxt2x
        {
            get { return _fadetxt2x; }
            // Text 2 mirrors text 1 with keys numbered 2. When copying a block like this, the
            // field, the key and the notification literal all appear in the setter and must be
            // changed together.
            set { if (value != null && _fadetxt2x != value) { _fadetxt2x = value; inif.IniWriteValue("Fade", "Fade_Text_2_X", fadetxt2x); NotifyPropertyChanged("fadetxt2x"); } }
        }
        public string fadetxt2y
        {
            get { return _fadetxt2y; }
            set { if (value != null && _fadetxt2y != value) { _fadetxt2y = value; inif.IniWriteValue("Fade", "Fade_Text_2_Y", fadetxt2y); NotifyPropertyChanged("fadetxt2y"); } }
        }
        public string fadetxt2options
        {
            get { return _fadetxt2options; }
            set { if (value != null && _fadetxt2options != value) { _fadetxt2options = value; inif.IniWriteValue("Fade", "Fade_Text_2_Options", fadetxt2options); NotifyPropertyChanged("fadetxt2options"); } }
        }
        public string fadetxt2
        {
            get { return _fadetxt2; }
            // Like fadetxt1, an empty string here is a real value that gets written to
            // Fade_Text_2, unlike null, which is ignored.
            set { if (value != null && _fadetxt2 != value) { _fadetxt2 = value; inif.IniWriteValue("Fade", "Fade_Text_2", fadetxt2); NotifyPropertyChanged("fadetxt2"); } }
        }
        // LAYERS
        public string fadelayer1color
        {
            get { return _fadelayer1color; }
            // The color is stored as free text. No conversion is done, so the stored string is
            // exactly what ends up under Fade_Layer_1_Color.
            set { if (value != null && _fadelayer1color != value) { _fadelayer1color = value; inif.IniWriteValue("Fade", "Fade_Layer_1_Color", fadelayer1color); NotifyPropertyChanged("fadelayer1color"); } }
        }
        public string fadelayer1stretch
        {
            get { return _fadelayer1stretch; }
            // The property name and its key differ: fadelayer1stretch writes
            // Fade_Layer_1_Align_Image. Go by the key when matching this property to the ini file.
            set { if (value != null && _fadelayer1stretch != value) { _fadelayer1stretch = value; inif.IniWriteValue("Fade", "Fade_Layer_1_Align_Image", fadelayer1stretch); NotifyPropertyChanged("fadelayer1stretch"); } }
        }
        public string fadelayer2aligment
        {
            get { return _fadelayer2aligment; }
            // fadelayer2aligment writes the key Fade_Layer_2_Alignment. Bindings must use the
            // property name exactly as spelled here, since that is also the notification literal.
            set { if (value != null && _fadelayer2aligment != value) { _fadelayer2aligment = value; inif.IniWriteValue("Fade", "Fade_Layer_2_Alignment", fadelayer2aligment); NotifyPropertyChanged("fadelayer2aligment"); } }
        }
        public string fadelayer2x
        {
            get { return _fadelayer2x; }
            // Coordinates for layer 2 are separate string properties. For example, setting X to
            // "10" and Y to "20" produces two IniWriteValue calls and two notifications.
            set { if (value != null && _fadelayer2x != value) { _fadelayer2x = value; inif.IniWriteValue("Fade", "Fade_Layer_2_X", fadelayer2x); NotifyPropertyChanged("fadelayer2x"); } }
        }
        public string fadelayer2y
        {
            get { return _fadelayer2y; }
            set { if (value != null && _fadelayer2y != value) { _fadelayer2y = value; inif.IniWriteValue("Fade", "Fade_Layer_2_Y", fadelayer2y); NotifyPropertyChanged("fadelayer2y"); } }
        }
        public string fadelayer2adjust
        {
            get { return _fadelayer2adjust; }
            set { if (value != null && _fadelayer2adjust != value) { _fadelayer2adjust = value; inif.IniWriteValue("Fade", "Fade_Layer_2_Adjust", fadelayer2adjust); NotifyPropertyChanged("fadelayer2adjust"); } }
        }
        public string fadelayer2padding
        {
            get { return _fadelayer2padding; }
            // Padding is text like the other settings, so "0" and "00" are different strings.
            // Switching between them counts as a change and rewrites Fade_Layer_2_Padding.
            set { if (value != null && _fadelayer2padding != value) { _fadelayer2padding = value; inif.IniWriteValue("Fade", "Fade_Layer_2_Padding", fadelayer2padding); NotifyPropertyChanged("fadelayer2padding"); } }
        }
        public string fadelayer2prefix
        {
            get { return _fadelayer2prefix; }
            // The prefix writes Fade_Layer_2_Prefix. Layer 3 has its own static prefix further
            // down under a different key.
            set { if (value != null && _fadelayer2prefix != value) { _fadelayer2prefix = value; inif.IniWriteValue("Fade", "Fade_Layer_2_Prefix", fadelayer2prefix); NotifyPropertyChanged("fadelayer2prefix"); } }
        }
        public string fadelayer3aligment
        {
            get { return _fadelayer3aligment; }
            set { if (value != null && _fadelayer3aligment != value) { _fadelayer3aligment = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Alignment", fadelayer3aligment); NotifyPropertyChanged("fadelayer3aligment"); } }
        }
        public string fadelayer3x
        {
            get { return _fadelayer3x; }
            // Layer 3 has two position sets: this one and the Static_ set below. They use distinct
            // fields and keys, so setting fadelayer3x leaves fadelayer3staticx untouched.
            set { if (value != null && _fadelayer3x != value) { _fadelayer3x = value; inif.IniWriteValue("Fade", "Fade_Layer_3_X", fadelayer3x); NotifyPropertyChanged("fadelayer3x"); } }
        }
        public string fadelayer3y
        {
            get { return _fadelayer3y; }
            set { if (value != null && _fadelayer3y != value) { _fadelayer3y = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Y", fadelayer3y); NotifyPropertyChanged("fadelayer3y"); } }
        }
        public string fadelayer3adjust
        {
            get { return _fadelayer3adjust; }
            set { if (value != null && _fadelayer3adjust != value) { _fadelayer3adjust = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Adjust", fadelayer3adjust); NotifyPropertyChanged("fadelayer3adjust"); } }
        }
        public string fadelayer3animation
        {
            get { return _fadelayer3animation; }
            set { if (value != null && _fadelayer3animation != value) { _fadelayer3animation = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Animation", fadelayer3animation); NotifyPropertyChanged("fadelayer3animation"); } }
        }
        public string fadelayer37zanimation
        {
            get { return _fadelayer37zanimation; }
            // fadelayer37zanimation writes Fade_Layer_3_7z_Animation. It is a separate entry from
            // Fade_Layer_3_Animation written by fadelayer3animation.
            set { if (value != null && _fadelayer37zanimation != value) { _fadelayer37zanimation = value; inif.IniWriteValue("Fade", "Fade_Layer_3_7z_Animation", fadelayer37zanimation); NotifyPropertyChanged("fadelayer37zanimation"); } }
        }
        public string fadelayer3show7zprog
        {
            get { return _fadelayer3show7zprog; }
            // The key here is longer than the property name: fadelayer3show7zprog maps to
            // Fade_Layer_3_Image_Follow_7z_Progress.
            set { if (value != null && _fadelayer3show7zprog != value) { _fadelayer3show7zprog = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Image_Follow_7z_Progress", fadelayer3show7zprog); NotifyPropertyChanged("fadelayer3show7zprog"); } }
        }
        public string fadelayer3repeat
        {
            get { return _fadelayer3repeat; }
            set { if (value != null && _fadelayer3repeat != value) { _fadelayer3repeat = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Repeat", fadelayer3repeat); NotifyPropertyChanged("fadelayer3repeat"); } }
        }
        public string fadelayer3speed
        {
            get { return _fadelayer3speed; }
            // Speed is stored as text without parsing. Assigning "1.5" writes "1.5" verbatim, so
            // any decimal-separator or culture concerns rest with the caller.
            set { if (value != null && _fadelayer3speed != value) { _fadelayer3speed = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Speed", fadelayer3speed); NotifyPropertyChanged("fadelayer3speed"); } }
        }
        public string fadelayer37ztype
        {
            get { return _fadelayer37ztype; }
            // fadelayer37ztype writes Fade_Layer_3_Type. The key carries no 7z part even though
            // the property name does.
            set { if (value != null && _fadelayer37ztype != value) { _fadelayer37ztype = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Type", fadelayer37ztype); NotifyPropertyChanged("fadelayer37ztype"); } }
        }
        public string fadelayer3padding
        {
            get { return _fadelayer3padding; }
            set { if (value != null && _fadelayer3padding != value) { _fadelayer3padding = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Padding", fadelayer3padding); NotifyPropertyChanged("fadelayer3padding"); } }
        }
        public string fadelayer3shadowimgtransparency
        {
            get { return _fadelayer3shadowimgtransparency; }
            // Transparency is a raw string. The setter applies no clamping, so out-of-range text
            // is written as given.
            set { if (value != null && _fadelayer3shadowimgtransparency != value) { _fadelayer3shadowimgtransparency = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Shadow_Image_Transparency", fadelayer3shadowimgtransparency); NotifyPropertyChanged("fadelayer3shadowimgtransparency"); } }
        }
        public string fadelayer3staticalignment
        {
            get { return _fadelayer3staticalignment; }
            set { if (value != null && _fadelayer3staticalignment != value) { _fadelayer3staticalignment = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_Alignment", fadelayer3staticalignment); NotifyPropertyChanged("fadelayer3staticalignment"); } }
        }
        public string fadelayer3staticx
        {
            get { return _fadelayer3staticx; }
            // Static X for layer 3 writes Fade_Layer_3_Static_X. It shares the
            // field-then-write-then-notify order of every other setter here.
            set { if (value != null && _fadelayer3staticx != value) { _fadelayer3staticx = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_X", fadelayer3staticx); NotifyPropertyChanged("fadelayer3staticx"); } }
        }
        public string fadelayer3staticy
        {
            get { return _fadelayer3staticy; }
            set { if (value != null && _fadelayer3staticy != value) { _fadelayer3staticy = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_Y", fadelayer3staticy); NotifyPropertyChanged("fadelayer3staticy"); } }
        }
        public string fadelayer3staticadjust
        {
            get { return _fadelayer3staticadjust; }
            set { if (value != null && _fadelayer3staticadjust != value) { _fadelayer3staticadjust = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_Adjust", fadelayer3staticadjust); NotifyPropertyChanged("fadelayer3staticadjust"); } }
        }
        public string fadelayer3staticpadding
        {
            get { return _fadelayer3staticpadding; }
            set { if (value != null && _fadelayer3staticpadding != value) { _fadelayer3staticpadding = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_Padding", fadelayer3staticpadding); NotifyPropertyChanged("fadelayer3staticpadding"); } }
        }
        public string fadelayer3staticprefix
        {
            get { return _fadelayer3staticprefix; }
            // Both prefixes, this one and fadelayer2prefix, are plain text. An empty string is
            // written, while null leaves the existing prefix alone.
            set { if (value != null && _fadelayer3staticprefix != value) { _fadelayer3staticprefix = value; inif.IniWriteValue("Fade", "Fade_Layer_3_Static_Prefix", fadelayer3staticprefix); NotifyPropertyChanged("fadelayer3staticprefix"); } }
        }
        public string fadelayer4adjust
        {
            get { return _fadelayer4adjust; }
            set { if (value != null && _fadelayer4adjust != value) { _fadelayer4adjust = value; inif.IniWriteValue("Fade", "Fade_Layer_4_Adjust", fadelayer4adjust); NotifyPropertyChanged("fadelayer4adjust"); } }
        }
        public string fadelayer4X
        {
            get { return _fadelayer4X; }
            // fadelayer4X uses an uppercase X in both the property name and the notification
            // literal. Names are case-sensitive, so "fadelayer4x" would not match this property.
            set { if (value != null && _fadelayer4X != value) { _fadelayer4X = value; inif.IniWriteValue("Fade", "Fade_Layer_4_X", fadelayer4X); NotifyPropertyChanged("fadelayer4X"); } }
        }
        public string fadelayer4Y
        {
            get { return _fadelayer4Y; }
            set { if (value != null && _fadelayer4Y != value) { _fadelayer4Y = value; inif.IniWriteValue("Fade", "Fade_Layer_4_Y", fadelayer4Y); NotifyPropertyChanged("fadelayer4Y"); } }
        }
        public string fadelayer4pos
        {
            get { return _fadelayer4pos; }
            set { if (value != null && _fadelayer4pos != value) { _fadelayer4pos = value; inif.IniWriteValue("Fade", "Fade_Layer_4_Pos", fadelayer4pos); NotifyPropertyChanged("fadelayer4pos"); } }
        }
        public string fadelayer4fps
        {
            get { return _fadelayer4fps; }
            // FPS is text, not an integer. Changing "30" to "030" counts as a change and rewrites
            // Fade_Layer_4_FPS even though the number is equal.
            set { if (value != null && _fadelayer4fps != value) { _fadelayer4fps = value; inif.IniWriteValue("Fade", "Fade_Layer_4_FPS", fadelayer4fps); NotifyPropertyChanged("fadelayer4fps"); } }
        }
        public string fadelayer4padding
        {
            get { return _fadelayer4padding; }
            set { if (value != null && _fadelayer4padding != value) { _fadelayer4padding = value; inif.IniWriteValue("Fade", "Fade_Layer_4_Padding", fadelayer4padding); NotifyPropertyChanged("fadelayer4padding"); } }
        }
        public string fadeanimatedgiftranspcolor
        {
            get { return _fadeanimatedgiftranspcolor; }
            // The key Fade_Animated_Gif_Transparent_Color sits in the "Fade" section like the
            // layer settings. The color string is passed through unchanged.
            set { if (value != null && _fadeanimatedgiftranspcolor != value) { _fadeanimatedgiftranspcolor = value; inif.IniWriteValue("Fade", "Fade_Animated_Gif_Transparent_Color", fadeanimatedgiftranspcolor); NotifyPropertyChanged("fadeanimatedgiftranspcolor"); } }
        }
        public string fadesysromlayersonly
        {
            get { return _fadesysromlayersonly; }
            // This is a single switch key, Fade_System_And_Rom_Layers_Only. Assigning its current
            // value again is a no-op, so a binding that re-pushes unchanged values causes no extra
            // file writes.
            set { if (value != null && _fadesysromlayersonly != value) { _fadesysromlayersonly = value; inif.IniWriteValue("Fade", "Fade_System_And_Rom_Layers_Only", fadesysromlayersonly); NotifyPropertyChanged("fadesysromlayersonly"); } }
        }
        public string fadelayerinterpolation
        {
            get { return _fadelayerinterpolation; }
            // fadelayerinterpolation writes one key shared by all layers,
            // Fade_Layer_Interpolation, rather than one key per layer.
            set { if (value != null && _fadelayerinterpolation != value) { _fadelayerinterpolation = value; inif.IniWriteValue("Fade", "Fade_Layer_Interpolation", fadelayerinterpolation); NotifyPropertyChanged("fadelayerinterpolation"); } }
        }
        // BAR
        public string fadebar
        {
            get { return _fadebar; }
            // The BAR group begins here but still writes to the "Fade" section. Every key in it
            // starts with Fade_Bar_.
            set { if (value != null && _fadebar != value) { _fadebar = value; inif.IniWriteValue("Fade", "Fade_Bar", fadebar); NotifyPropertyChanged("fadebar"); } }
        }
        public string fadebarwindow
        {
            get { return _fadebarwindow; }
            set { if (value != null && _fadebarwindow != value) { _fadebarwindow = value; inif.IniWriteValue("Fade", "Fade_Bar_Window", fadebarwindow); NotifyPropertyChanged("fadebarwindow"); } }
        }
        public string fadebarwindowwidth
        {
            get { return _fadebarwindowwidth; }
            // Window width and height are independent text keys. Setting width to "400" writes
            // only Fade_Bar_Window_Width and notifies only "fadebarwindowwidth".
            set { if (value != null && _fadebarwindowwidth != value) { _fadebarwindowwidth = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Width", fadebarwindowwidth); NotifyPropertyChanged("fadebarwindowwidth"); } }
        }
        public string fadebarwindowheight
        {
            get { return _fadebarwindowheight; }
            set { if (value != null && _fadebarwindowheight != value) { _fadebarwindowheight = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Height", fadebarwindowheight); NotifyPropertyChanged("fadebarwindowheight"); } }
        }
        public string fadebarwindowradius
        {
            get { return _fadebarwindowradius; }
            set { if (value != null && _fadebarwindowradius != value) { _fadebarwindowradius = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Radius", fadebarwindowradius); NotifyPropertyChanged("fadebarwindowradius"); } }
        }
        public string fadebarwindowmargin
        {
            get { return _fadebarwindowmargin; }
            set { if (value != null && _fadebarwindowmargin != value) { _fadebarwindowmargin = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Margin", fadebarwindowmargin); NotifyPropertyChanged("fadebarwindowmargin"); } }
        }
        public string fadebarwindowhatchstyle
        {
            get { return _fadebarwindowhatchstyle; }
            // The hatch style is stored as an opaque string. The window and the bar each have
            // their own hatch key, so changing one does not alter the other.
            set { if (value != null && _fadebarwindowhatchstyle != value) { _fadebarwindowhatchstyle = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Hatch_Style", fadebarwindowhatchstyle); NotifyPropertyChanged("fadebarwindowhatchstyle"); } }
        }
        public string fadebarwindowX
        {
            get { return _fadebarwindowX; }
            // fadebarwindowX and fadebarwindowY use an uppercase axis letter, and the notification
            // literal must keep that case to match the property name.
            set { if (value != null && _fadebarwindowX != value) { _fadebarwindowX = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_X", fadebarwindowX); NotifyPropertyChanged("fadebarwindowX"); } }
        }
        public string fadebarwindowY
        {
            get { return _fadebarwindowY; }
            set { if (value != null && _fadebarwindowY != value) { _fadebarwindowY = value; inif.IniWriteValue("Fade", "Fade_Bar_Window_Y", fadebarwindowY); NotifyPropertyChanged("fadebarwindowY"); } }
        }
        public string fadebarback
        {
            get { return _fadebarback; }
            set { if (value != null && _fadebarback != value) { _fadebarback = value; inif.IniWriteValue("Fade", "Fade_Bar_Back", fadebarback); NotifyPropertyChanged("fadebarback"); } }
        }
        public string fadebarbackcolor
        {
            get { return _fadebarbackcolor; }
            // The back color writes Fade_Bar_Back_Color, separate from the Fade_Bar_Back switch
            // above, so each can be changed without touching the other.
            set { if (value != null && _fadebarbackcolor != value) { _fadebarbackcolor = value; inif.IniWriteValue("Fade", "Fade_Bar_Back_Color", fadebarbackcolor); NotifyPropertyChanged("fadebarbackcolor"); } }
        }
        public string fadebarheight
        {
            get { return _fadebarheight; }
            set { if (value != null && _fadebarheight != value) { _fadebarheight = value; inif.IniWriteValue("Fade", "Fade_Bar_Height", fadebarheight); NotifyPropertyChanged("fadebarheight"); } }
        }
        public string fadebarradius
        {
            get { return _fadebarradius; }
            set { if (value != null && _fadebarradius != value) { _fadebarradius = value; inif.IniWriteValue("Fade", "Fade_Bar_Radius", fadebarradius); NotifyPropertyChanged("fadebarradius"); } }
        }
        public string fadebarcolor
        {
            get { return _fadebarcolor; }
            // The bar's own color key Fade_Bar_Color is distinct from Fade_Bar_Back_Color. Binding
            // them to the same control would write both keys.
            set { if (value != null && _fadebarcolor != value) { _fadebarcolor = value; inif.IniWriteValue("Fade", "Fade_Bar_Color", fadebarcolor); NotifyPropertyChanged("fadebarcolor"); } }
        }
        public string fadebarhatchstyle
        {
            get { return _fadebarhatchstyle; }
            set { if (value != null && _fadebarhatchstyle != value) { _fadebarhatchstyle = value; inif.IniWriteValue("Fade", "Fade_Bar_Hatch_Style", fadebarhatchstyle); NotifyPropertyChanged("fadebarhatchstyle"); } }
        }
        public string fadebarpercentagetext
        {
            get { return _fadebarpercentagetext; }
            set { if (value != null && _fadebarpercentagetext != value) { _fadebarpercentagetext = value; inif.IniWriteValue("Fade", "Fade_Bar_Percentage_Text", fadebarpercentagetext); NotifyPropertyChanged("fadebarpercentagetext"); } }
        }
        public string fadebarinfotext
        {
            get { return _fadebarinfotext; }
            // The info text writes Fade_Bar_Info_Text, a separate key from
            // Fade_Bar_Percentage_Text. Each notification names only its own property.
            set { if (value != null && _fadebarinfotext != value) { _fadebarinfotext = value; inif.IniWriteValue("Fade", "Fade_Bar_Info_Text", fadebarinfotext); NotifyPropertyChanged("fadebarinfotext"); } }
        }
        public string fadebarXoffset
        {
            get { return _fadebarXoffset; }
            // The offsets are kept as strings, so a signed value such as "-12" is stored and
            // written unchanged under Fade_Bar_X_Offset.
            set { if (value != null && _fadebarXoffset != value) { _fadebarXoffset = value; inif.IniWriteValue("Fade", "Fade_Bar_X_Offset", fadebarXoffset); NotifyPropertyChanged("fadebarXoffset"); } }
        }
        public string fadebarYoffset
        {
            get { return _fadebarYoffset; }
            set { if (value != null && _fadebarYoffset != value) { _fadebarYoffset = value; inif.IniWriteValue("Fade", "Fade_Bar_Y_Offset", fadebarYoffset); NotifyPropertyChanged("fadebarYoffset"); } }
        }
        public string faderomdescription
        {
            get { return _faderomdescription; }
            // The rom info block starts here. Its keys share the prefix Fade_Rom_Info_ in the
            // "Fade" section, and each item is its own key and property.
            set { if (value != null && _faderomdescription != value) { _faderomdescription = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Description", faderomdescription); NotifyPropertyChanged("faderomdescription"); } }
        }
        public string faderomsysname
        {
            get { return _faderomsysname; }
            set { if (value != null && _faderomsysname != value) { _faderomsysname = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_System_Name", faderomsysname); NotifyPropertyChanged("faderomsysname"); } }
        }
        public string faderomyear
        {
            get { return _faderomyear; }
            // faderomyear writes Fade_Rom_Info_Year. Like the other rom info switches, it is
            // independent, so changing it triggers no writes for description or genre.
            set { if (value != null && _faderomyear != value) { _faderomyear = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Year", faderomyear); NotifyPropertyChanged("faderomyear"); } }
        }
        public string faderomdeveloper
        {
            get { return _faderomdeveloper; }
            set { if (value != null && _faderomdeveloper != value) { _faderomdeveloper = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Developer", faderomdeveloper); NotifyPropertyChanged("faderomdeveloper"); } }
        }
        public string faderompublisher
        {
            get { return _faderompublisher; }
            set { if (value != null && _faderompublisher != value) { _faderompublisher = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Publisher", faderompublisher); NotifyPropertyChanged("faderompublisher"); } }
        }
        public string faderomgenre
        {
            get { return _faderomgenre; }
            set { if (value != null && _faderomgenre != value) { _faderomgenre = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Genre", faderomgenre); NotifyPropertyChanged("faderomgenre"); } }
        }
        public string faderomrating
        {
            get { return _faderomrating; }
            set { if (value != null && _faderomrating != value) { _faderomrating = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Rating", faderomrating); NotifyPropertyChanged("faderomrating"); } }
        }
        public string faderomtextplacement
        {
            get { return _faderomtextplacement; }
            // Placement is free text written to Fade_Rom_Info_Text_Placement. The setter does not
            // restrict it to any set of choices.
            set { if (value != null && _faderomtextplacement != value) { _faderomtextplacement = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_Placement", faderomtextplacement); NotifyPropertyChanged("faderomtextplacement"); } }
        }
        public string faderomtextmargin
        {
            get { return _faderomtextmargin; }
            // The last setter follows the same pattern as all the others: null or equal input is
            // ignored; otherwise the field is updated, Fade_Rom_Info_Text_Margin is written and
            // "faderomtextmargin" is notified, in that order.
            set { if (value != null && _faderomtextmargin != value) { _faderomtextmargin = value; inif.IniWriteValue("Fade", "Fade_Rom_Info_Text_Margin", faderomtextmargin); NotifyPropertyChanged("faderomtextmargin"); } }
        }
    }
}
