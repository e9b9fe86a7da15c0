/*
 * Defines the object model that XmlSerializer builds from an ISD file. INISCHEMA holds INIFILE
 * entries, each with a type, system names and sections; each section holds groups and keys; each
 * key carries its value type, path rules, description, admissible VALUE items and file extensions.
 * The classes only hold data and check nothing, so all validation and interpretation falls to the
 * code that reads them. A missing enum element reads as that enum's first member, and for
 * PATHTYPE, FULLROW and nullable a companion Specified flag records whether the XML gave a value
 * at all.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RocketLauncher.UI.Ini
{
    // Classes of an ISD (ini schema definition) file, in the shape xsd.exe gives for an INISCHEMA
    // root with nested anonymous types. ISDLoader fills them with XmlSerializer. Upper-case names
    // are elements, lower-case names attributes:
    //
    // <INISCHEMA>
    //   <INIFILES>
    //     <INIFILE name="%ModuleName%" required="false">
    //       <INITYPE>Module</INITYPE>
    //       <SYSTEMS><SYSTEM>...</SYSTEM></SYSTEMS>
    //       <SECTIONS>
    //         <SECTION name="Settings" required="false">
    //           <SECTIONTYPE>Global</SECTIONTYPE>
    //           <GROUPS><GROUP name="..."/></GROUPS>
    //           <KEYS>
    //             <KEY name="..." group="..." altname="..." required="false" nullable="true" minLength="0" maxLength="10">
    //               <KEYTYPE>Integer</KEYTYPE>
    //               <PATHTYPE>Relative</PATHTYPE>
    //               <BASEPATH>...</BASEPATH>
    //               <FULLROW>true</FULLROW>
    //               <DESCRIPTION>...</DESCRIPTION>
    //               <VALUES><VALUE description="...">...</VALUE></VALUES>
    //               <FILEEXTENSIONS><FILEEXTENSION>exe</FILEEXTENSION></FILEEXTENSIONS>
    //             </KEY>
    //           </KEYS>
    //         </SECTION>
    //       </SECTIONS>
    //     </INIFILE>
    //   </INIFILES>
    // </INISCHEMA>
    //
    // Enum members are compared by their text, so their names are the schema literals.

    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public partial class INISCHEMA
    {
        /// <summary>
        /// Stays null when the root has no INIFILES element, because the setter is then never
        /// called, so readers must null-check before iterating.
        /// </summary>
        private INISCHEMAINIFILE[] iNIFILESField;

        /// <summary>
        /// The wrapper element takes the property's name, INIFILES, and each INIFILE child becomes
        /// one array entry in document order.
        /// </summary>
        [XmlArrayItem("INIFILE", IsNullable = false)]
        public INISCHEMAINIFILE[] INIFILES
        {
            get { return this.iNIFILESField; }
            set { this.iNIFILESField = value; }
        }
    }

    [Serializable()]
    [XmlType(AnonymousType = true)]
    public partial class INISCHEMAINIFILE
    {
        private INISCHEMAINIFILEINITYPE iNITYPEField;
        /// <summary>
        /// Filled from SYSTEM children as plain strings; null when the SYSTEMS element is absent.
        /// </summary>
        private string[] sYSTEMSField;
        private INISCHEMAINIFILESECTION[] sECTIONSField;
        private string nameField;
        private bool requiredField;

        /// <summary>
        /// Setting false matches the DefaultValue attribute below, so a file without a required
        /// attribute reads as not required.
        /// </summary>
        public INISCHEMAINIFILE()
        {
            this.requiredField = false;
        }

        /// <summary>
        /// There is no INITYPESpecified flag, so a missing INITYPE element leaves the zero value,
        /// Module, which cannot be told apart from an explicit Module.
        /// </summary>
        public INISCHEMAINIFILEINITYPE INITYPE
        {
            get { return this.iNITYPEField; }
            set { this.iNITYPEField = value; }
        }

        [XmlArrayItem("SYSTEM", IsNullable = false)]
        public string[] SYSTEMS
        {
            get { return this.sYSTEMSField; }
            set { this.sYSTEMSField = value; }
        }

        [XmlArrayItem("SECTION", IsNullable = false)]
        public INISCHEMAINIFILESECTION[] SECTIONS
        {
            get { return this.sECTIONSField; }
            set { this.sECTIONSField = value; }
        }

        [XmlAttribute()]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// DefaultValue(false) affects writing only: when serializing, a false value is left out of
        /// the XML instead of written as required="false".
        /// </summary>
        [XmlAttribute()]
        [DefaultValue(false)]
        public bool required
        {
            get { return this.requiredField; }
            set { this.requiredField = value; }
        }
    }

    /// <summary>
    /// Text that matches none of these names makes Deserialize throw, which ISDLoader catches and
    /// turns into a null schema.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public enum INISCHEMAINIFILEINITYPE
    {
        Module,
        System,
        None,
    }

    [Serializable()]
    [XmlType(AnonymousType = true)]
    public partial class INISCHEMAINIFILESECTION
    {
        /// <summary>
        /// As with INITYPE, a missing SECTIONTYPE element reads as the first member, Global.
        /// </summary>
        private INISCHEMAINIFILESECTIONSECTIONTYPE sECTIONTYPEField;
        private INISCHEMAINIFILESECTIONGROUP[] gROUPSField;
        private INISCHEMAINIFILESECTIONKEY[] kEYSField;
        private string nameField;
        private bool requiredField;

        /// <summary>
        /// Same explicit default as in INIFILE: a section without a required attribute reads as not
        /// required.
        /// </summary>
        public INISCHEMAINIFILESECTION()
        {
            this.requiredField = false;
        }

        public INISCHEMAINIFILESECTIONSECTIONTYPE SECTIONTYPE
        {
            get { return this.sECTIONTYPEField; }
            set { this.sECTIONTYPEField = value; }
        }

        /// <summary>
        /// Each KEY's group attribute names one of these groups by text; nothing in these classes
        /// checks that the two match.
        /// </summary>
        [XmlArrayItem("GROUP", IsNullable = false)]
        public INISCHEMAINIFILESECTIONGROUP[] GROUPS
        {
            get { return this.gROUPSField; }
            set { this.gROUPSField = value; }
        }

        [XmlArrayItem("KEY", IsNullable = false)]
        public INISCHEMAINIFILESECTIONKEY[] KEYS
        {
            get { return this.kEYSField; }
            set { this.kEYSField = value; }
        }

        [XmlAttribute()]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        [XmlAttribute()]
        [DefaultValue(false)]
        public bool required
        {
            get { return this.requiredField; }
            set { this.requiredField = value; }
        }
    }

    /// <summary>
    /// Global sections apply everywhere, System sections to one system (%SystemName% or its name)
    /// and Rom sections to one game (%RomName%).
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public enum INISCHEMAINIFILESECTIONSECTIONTYPE
    {
        Global,
        System,
        Rom,
    }

    [Serializable()]
    [XmlType(AnonymousType = true)]
    public partial class INISCHEMAINIFILESECTIONGROUP
    {
        private string nameField;

        [XmlAttribute()]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }

    [Serializable()]
    [XmlType(AnonymousType = true)]
    public partial class INISCHEMAINIFILESECTIONKEY
    {
        /// <summary>
        /// A missing KEYTYPE element reads as FilePath, the first member of its enum.
        /// </summary>
        private INISCHEMAINIFILESECTIONKEYKEYTYPE kEYTYPEField;
        private INISCHEMAINIFILESECTIONKEYPATHTYPE pATHTYPEField;
        private bool pATHTYPEFieldSpecified;
        private string bASEPATHField;
        private bool fULLROWField;
        private bool fULLROWFieldSpecified;
        private string dESCRIPTIONField;
        private object[] vALUESField;
        private object[] fILEEXTENSIONSField;
        private string nameField;
        private string groupField;
        private string altnameField;
        private bool requiredField;
        private bool nullableField;
        private bool nullableFieldSpecified;
        private string minLengthField;
        private string maxLengthField;

        /// <summary>
        /// Only required is set here; nullable, FULLROW and the other fields keep their zero values
        /// until the reader fills them.
        /// </summary>
        public INISCHEMAINIFILESECTIONKEY()
        {
            this.requiredField = false;
        }

        public INISCHEMAINIFILESECTIONKEYKEYTYPE KEYTYPE
        {
            get { return this.kEYTYPEField; }
            set { this.kEYTYPEField = value; }
        }

        public INISCHEMAINIFILESECTIONKEYPATHTYPE PATHTYPE
        {
            get { return this.pATHTYPEField; }
            set { this.pATHTYPEField = value; }
        }

        /// <summary>
        /// XmlSerializer sets this to true only when it reads a PATHTYPE element. Otherwise
        /// PATHTYPE keeps Any, its zero value, so readers need this flag to tell an absent element
        /// from an explicit Any.
        /// </summary>
        [XmlIgnore()]
        public bool PATHTYPESpecified
        {
            get { return this.pATHTYPEFieldSpecified; }
            set { this.pATHTYPEFieldSpecified = value; }
        }

        public string BASEPATH
        {
            get { return this.bASEPATHField; }
            set { this.bASEPATHField = value; }
        }

        public bool FULLROW
        {
            get { return this.fULLROWField; }
            set { this.fULLROWField = value; }
        }

        /// <summary>
        /// Same pattern for FULLROW: FULLROW false with FULLROWSpecified false means the element
        /// was absent, not that the file said false.
        /// </summary>
        [XmlIgnore()]
        public bool FULLROWSpecified
        {
            get { return this.fULLROWFieldSpecified; }
            set { this.fULLROWFieldSpecified = value; }
        }

        public string DESCRIPTION
        {
            get { return this.dESCRIPTIONField; }
            set { this.dESCRIPTIONField = value; }
        }

        /// <summary>
        /// Declared as object[], but the typeof(VALUE) argument makes every VALUE child deserialize
        /// as a VALUE instance, so readers cast each entry.
        /// </summary>
        [XmlArrayItem("VALUE", typeof(VALUE), IsNullable = false)]
        public object[] VALUES
        {
            get { return this.vALUESField; }
            set { this.vALUESField = value; }
        }

        /// <summary>
        /// FILEEXTENSION has no type in the schema, so each item is read as the XmlNode[] of its
        /// content; node[0].Value is the extension text.
        /// </summary>
        [XmlArrayItem("FILEEXTENSION", IsNullable = false)]
        public object[] FILEEXTENSIONS
        {
            get { return this.fILEEXTENSIONSField; }
            set { this.fILEEXTENSIONSField = value; }
        }

        [XmlAttribute()]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        [XmlAttribute()]
        public string group
        {
            get { return this.groupField; }
            set { this.groupField = value; }
        }

        [XmlAttribute()]
        public string altname
        {
            get { return this.altnameField; }
            set { this.altnameField = value; }
        }

        [XmlAttribute()]
        [DefaultValue(false)]
        public bool required
        {
            get { return this.requiredField; }
            set { this.requiredField = value; }
        }

        /// <summary>
        /// Without the attribute this stays false, a value that then carries no meaning from the
        /// file.
        /// </summary>
        [XmlAttribute()]
        public bool nullable
        {
            get { return this.nullableField; }
            set { this.nullableField = value; }
        }

        /// <summary>
        /// True only when the nullable attribute is present, so readers check it before giving
        /// weight to nullable.
        /// </summary>
        [XmlIgnore()]
        public bool nullableSpecified
        {
            get { return this.nullableFieldSpecified; }
            set { this.nullableFieldSpecified = value; }
        }

        /// <summary>
        /// xs:integer, which xsd.exe maps to string; callers parse it.
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string minLength
        {
            get { return this.minLengthField; }
            set { this.minLengthField = value; }
        }

        /// <summary>
        /// Either length may be null when its attribute is absent, e.g. a key with only
        /// maxLength="10" has minLength null and maxLength "10".
        /// </summary>
        [XmlAttribute(DataType = "integer")]
        public string maxLength
        {
            get { return this.maxLengthField; }
            set { this.maxLengthField = value; }
        }
    }

    /// <summary>
    /// Matching is by exact, case-sensitive text, so &lt;KEYTYPE&gt;xHotkey&lt;/KEYTYPE&gt; maps to
    /// xHotkey, while a spelling such as XHotkey fails deserialization.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public enum INISCHEMAINIFILESECTIONKEYKEYTYPE
    {
        FilePath,
        FolderPath,
        FileOrFolderPath,
        FileName,
        FileNameNoExt,
        Integer,
        Long,
        Decimal,
        HexaDecimal,
        Binary,
        Boolean,
        String,
        xHotkey,
        ExeTarget,
        ExeStartIn,
        ExeParams,
        URI,
        ProcessName,
        WinTitle,
    }

    /// <summary>
    /// Any is also what PATHTYPE holds when the file has no PATHTYPE element, so it is read
    /// together with PATHTYPESpecified.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    public enum INISCHEMAINIFILESECTIONKEYPATHTYPE
    {
        Any,
        Absolute,
        Relative,
    }

    /// <summary>
    /// One admissible value of a key: the text is the value and description its label.
    /// </summary>
    [Serializable()]
    [XmlType(AnonymousType = true)]
    [XmlRoot(Namespace = "", IsNullable = false)]
    public partial class VALUE
    {
        /// <summary>
        /// Null when the VALUE element has no description attribute.
        /// </summary>
        private string descriptionField;
        private string valueField;

        [XmlAttribute()]
        public string description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <summary>
        /// The element's text content: &lt;VALUE description="On"&gt;1&lt;/VALUE&gt; gives Value
        /// "1" and description "On".
        /// </summary>
        [XmlText()]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }
}
