/*
 * Holds settings for a block of S88 contacts and a list of ext88Module entries, as one object a
 * property grid can edit and XmlSerializer can save. Setters store a value only when it differs,
 * then run NotifyPropertyChanged, which frames the store and the PropertyChanged event with
 * CommandStation.PropertyChange(true) and (false). Setting S88ContactCount also rebuilds the
 * S88Contacts array, which is XmlIgnore, so reading a non-zero count back from a file recreates
 * the contact sets. ContainsContact tests a contact number against the window that starts at
 * S88FirstContact.
 */
#define CONSIST
#define S88
#define SENSOR

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;

namespace SolriRo
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ext88 : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// XmlIgnore, so every new instance starts with false from the field initializer.
        /// </summary>
        [Category("Options")]
        [DisplayName("Gleisbesetztmelder aktiv")]
        [Description("Gleisbesetztmelder aktiv oder nicht? Dies kann auch durch das Timing-Telegramm gesetzt oder verändert werden.")]
        [XmlIgnore]
        public bool S88Dirty
        {
            get { return _S88Dirty; }
            set { if (_S88Dirty != value) NotifyPropertyChanged(ref _S88Dirty, value, "S88Dirty"); }
        }

        [Category("Options")]
        [DisplayName("S88-Reports nach Einschalten senden")]
        [Description("Eine S88-Meldung nach dem Einschalten senden. Stellen Sie sicher, daß für jeden S88-Kontakt (Belegtmelder) ein Weiterldelay gesetzt wurde, um einen Überlauf des Eingangspuffers in der Zentrale zu vermeiden.")]
        public bool S88ReportAfterPowerOn { get { return _S88ReportAfterPowerOn; } set { if (_S88ReportAfterPowerOn != value) NotifyPropertyChanged(ref _S88ReportAfterPowerOn, value, "S88ReportAfterPowerOn"); } }

        [Category("Options")]
        [DisplayName("Weiterleite-Delay")]
        [Description("Mindestpause in mS zwischen zwei S88-Kontaktmeldungen.")]
        public int S88ReportDelay { get { return _S88ReportDelay; } set { if (_S88ReportDelay != value) NotifyPropertyChanged(ref _S88ReportDelay, value, "S88ReportDelay"); } }

        [Category("Options")]
        [DisplayName("S88 komplett abfragen vor dem Ausschalten")]
        [Description("Den Status aller S88-Kontakte abfragen, bevor ein Gleis- (Schiene ein/aus) oder Systemstop ausgeführt wird. Der S88-Speicher wird somit immer akutell sein, aber abruptes Ausschalten wird etwas verzögert und muss das Stoppen der Lok (s) unterstützen.")]
        public bool S88ScanAtPowerOff { get { return _S88ScanAtPowerOff; } set { if (_S88ScanAtPowerOff != value) NotifyPropertyChanged(ref _S88ScanAtPowerOff, value, "S88ScanAtPowerOff"); } }

        [Category("Options")]
        [DisplayName("S88 Erster Kontakt")]
        [Description("Die Referenzadresse des ersten S88-Kontaktes (alle durch den selben IB abgefragten Kontakte).")]
        public int S88FirstContact { get { return _S88FirstContact; } set { if (_S88FirstContact != value) NotifyPropertyChanged(ref _S88FirstContact, value, "S88FirstContact"); } }

        [Category("Options")]
        [DisplayName("S88-Schiebetakt +-la")]
        [Description("Ergänzen oder abziehen was nötig ist damit die S88-Meldungen des letzten Belegtmelders LAM (> S88ScanClock) gesendet werden. Da dainfolge Toleranzen der Längsleitung zwischen Belegtmeldung und LAM ein Unterschied von bis zu +- 1,5 µs auftreten kann, sollten mehrere Versuche bei abschalten LoSys zur Bestimmung des kleinsten LA nötig ist.")]
        public int S88ScanClock { get { return _S88ScanClock; } set { if (_S88ScanClock != value) NotifyPropertyChanged(ref _S88ScanClock, value, "S88ScanClock"); } }

        /// <summary>
        /// Assigning this directly leaves S88ContactCount unchanged, so the two agree only when the
        /// array comes from the count's setter.
        /// </summary>
        [XmlIgnore]
        public ContactSet[] S88Contacts { get { return _S88Contacts; } set { if (_S88Contacts != value) NotifyPropertyChanged(ref _S88Contacts, value, "S88Contacts"); } }

        [Category("Options")]
        [DisplayName("S88-Kontakte/-Sensoren")]
        [Description("Die Anzahl der S88-Kontakte (Belegtmelder) an der Zentrale angeschlossen (8-fach je S88-Baustein) an diesem Bus zwischen Index und  Index + S88ContactCount.")]
        public decimal S88ContactCount
        {
            get { return _S88ContactCount; }
            set
            {
                if (_S88ContactCount != value)
                {
                    // The count's own event fires before the array is rebuilt, so a handler for
                    // S88ContactCount still sees the old S88Contacts.
                    NotifyPropertyChanged(ref _S88ContactCount, value, "S88ContactCount");

                    // One ContactSet per eight contacts, rounded up: 20 gives 20/8 = 2 plus 1 for
                    // the remainder 4, so 3 sets; 16 gives exactly 2; 0 gives an empty array. The
                    // cast truncates first, so 8.5 gives 1 plus 1 for the remainder 0.5, making 2.
                    int nc = (int)value / 8 + ((value % 8) != 0 ? 1 : 0);
                    ContactSet[] cs = new ContactSet[nc];
                    for (int i = 0; i != cs.Length; ++i)
                    {
                        cs[i] = new ContactSet();
                        // Only bits whose contact index is below the count are set false. For 20,
                        // set 2 covers indexes 16 to 23, so Bit0 to Bit3 are set and Bit4 to Bit7
                        // keep whatever a new ContactSet starts with.
                        if ((i * 8 +0) < value) cs[i].Bit0 = false;
                        if ((i * 8 +1) < value) cs[i].Bit1 = false;
                        if ((i * 8 +2) < value) cs[i].Bit2 = false;
                        if ((i * 8 +3) < value) cs[i].Bit3 = false;
                        if ((i * 8 +4) < value) cs[i].Bit4 = false;
                        if ((i * 8 +5) < value) cs[i].Bit5 = false;
                        if ((i * 8 +6) < value) cs[i].Bit6 = false;
                        if ((i * 8 +7) < value) cs[i].Bit7 = false;
                    }
                    // The array is filled before it is published, and this assignment raises a
                    // second event, for S88Contacts.
                    S88Contacts = cs;
                }
            }
        }

        [Category("Options")]
        [DisplayName("ext88 Anzahl der Ausgangsmodule im ersten Gerät")]
        [Description("Anzahl der insgesamt verwendeten Ausgangsmodule minus 1 (m3 x 8 Ausgänge, die Anzahl der Einganagskontakte (S88ContactCount) wird automatisch erhöht)")]
        public decimal ext88ControlModules {
            get { return _ext88ControlModules; }
            set { if (_ext88ControlModules != value) NotifyPropertyChanged(ref _ext88ControlModules, value, "ext88ControlModules"); }
        }

        [Category("Options")]
        [DisplayName("ext88 - Erstes Gerät, Typ und Eigenschaften")]
        [Description("Typ und Eigenschaften des ersten Gerätes an der S88-Leitung (Weiche etc.)")]
        public List<ext88Module> ext88Modules {
            get { return _ext88Modules; }
            set { if (_ext88Modules != value) NotifyPropertyChanged(ref _ext88Modules, value, "ext88Modules"); }
        }
        #endregion

        #region Contructor
        internal ext88()
        {
            // Matches the default count 0. A count of 0 read from a file equals the default and
            // changes nothing, so this empty array stays in place.
            S88Contacts = new ContactSet[0];
        }
        #endregion

        #region Methoden
        public bool ContainsContact(int contact)
        { return (contact >= S88FirstContact && contact < S88FirstContact + S88ContactCount); }
        #endregion

        #region Events
        #region PropertyChanged event
        /// <summary>Event raised when a property on this object has a new value.</summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>Helper function called when any property setter encounters a changed value.</summary>
        /// <param name="info">Name of the property (not case-sensitive).</param>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
        {
            // Same framing as the other setters' helper: true before the store, false after all
            // handlers have returned.
            CommandStation.PropertyChange(true);
            setval = newval;
            if (PropertyChanged != null)
                PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
        #endregion
        #endregion

        #region Members
        private bool _S88ReportAfterPowerOn;
        /// <summary>
        /// Starting delay of 500 for each new instance; being serialized, a saved value replaces it
        /// on reading.
        /// </summary>
        private int _S88ReportDelay = 500;
        private bool _S88ScanAtPowerOff;
        private bool _S88Dirty = false;
        private int _S88FirstContact;
        private decimal _S88ContactCount = 0;
        private int _S88ScanClock;
        private decimal _ext88ControlModules = 0;
        /// <summary>
        /// Starts as an empty list, so ext88Modules is not null until a caller assigns null.
        /// </summary>
        private List<ext88Module> _ext88Modules = new List<ext88Module>();
        private ContactSet[] _S88Contacts;
        #endregion

        [XmlType(TypeName = "module")]
        public class ext88Module
        {
            public ext88Module()
            {
                // The controls array from the field initializer already exists when this body
                // runs, so each slot can be filled directly.
                moduleType = ModuleType_t.DR5028;
                for (int i = 0; i != 16; ++i)
                {
                    controls[i] = new ControlConfig_t();
                    controls[i].controlType = ControlConfig_t.ControlType_t.Pair;
                    // Controls work in pairs: i 0 and 1 use turnout 1, i 2 and 3 use turnout 2,
                    // and so on up to i 14 and 15 on turnout 8. The even index of each pair gets
                    // thrown true and the odd one false.
                    controls[i].turnout = i / 2 + 1;
                    controls[i].thrown = ((i & 1) == 0);
                }
            }
            public ControlConfig_t[] controls = new ControlConfig_t[16];
            /// <summary>
            /// The constructor's turnouts 1 to 8 are numbered against this starting base of 1.
            /// </summary>
            private int _moduleBase = 1;

            [XmlType(TypeName = "control")]
            public class ControlConfig_t
            {
                /// <summary>
                /// Without this line turnout would start at 0; controlType needs no assignment
                /// because Pair is the enum's first member.
                /// </summary>
                public ControlConfig_t() { turnout = 1;}

                public enum ControlType_t { Pair, Moment, Toggle, OnOff};
                public ControlType_t controlType { get; set; }
                public int turnout { get; set; }
                public bool thrown { get; set; }
            }
            public enum ModuleType_t { DR4088, DR5026, DR5027T, DR5027F, DR5028, DR5029T, DR5029F };
            public ModuleType_t moduleType { get; set; }
            [XmlIgnore]
            public int moduleBase
            {
                get { return _moduleBase; }
                set
                {
                    for (int i = 0; i != 16; ++i)
                    {
                        // Each turnout moves by the difference between the new and old base:
                        // changing the base from 1 to 9 turns turnout 3 into 3 − 1 + 9 = 11. The
                        // loop reads all 16 slots, so each must hold a ControlConfig_t.
                        controls[i].turnout = controls[i].turnout - _moduleBase + value;
                    }
                    // The old base is overwritten only after the loop, because the loop needs it
                    // to compute the offset.
                    _moduleBase = value;
                }
            }
            /// <summary>The base as a settings file holds it: the turnouts read with it already include it.</summary>
            [XmlElement("moduleBase"), Browsable(false)]
            public int savedModuleBase
            {
                get { return _moduleBase; }
                set { _moduleBase = value; }
            }
        }
    }
}
