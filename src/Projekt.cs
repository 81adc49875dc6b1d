/*
 * Two settings objects that let bound views and code read and change values and be told of
 * changes. Each setter compares the new value with the stored one and only on a difference calls a
 * private NotifyPropertyChanged. That helper calls CommandStation.PropertyChange(true), stores the
 * value, raises PropertyChanged and then calls CommandStation.PropertyChange(false). RSBus builds
 * its contact sets from the module enable flags whenever the requested contact count changes. DCC
 * derives two complementary booleans from FirstTurnoutModule and announces them whenever that
 * number changes. Members marked XmlIgnore are skipped by XmlSerializer and keep their constructor
 * or initializer values after deserialization.
 */
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Management;
using System.Security.Principal;
using System.ComponentModel;
using System.IO.Ports;
using System.Runtime.CompilerServices;


namespace SolriRo
{
    /// <summary>
    /// Holds RS bus flags, a report delay, a first contact offset, 128 module enable flags and the
    /// contact sets derived from those flags.
    /// </summary>
    public class RSBus : INotifyPropertyChanged
    {
        private bool _RS_Enabled;
        private bool _RS_Timing;
        private bool _RS_ReportAfterPowerOn;
        private bool _RS_ScanAtPowerOff;
        /// <summary>
        /// One enable flag per module index; ContainsContact and the RS_ContactCount setter both
        /// walk it in ascending index order.
        /// </summary>
        private bool[] _RS_Modules;
        /// <summary>
        /// Replaced as a whole array by the RS_ContactCount setter; each rebuilt set carries the
        /// index of the module it was assigned to.
        /// </summary>
        private ContactSet[] _RS_Contacts;
        private int _RS_ReportDelay = 900;
        /// <summary>
        /// Offset added to every module's contact range in ContainsContact.
        /// </summary>
        private int _RS_FirstContact = 0;
        /// <summary>
        /// Requested number of contacts; being decimal, the sizing in the RS_ContactCount setter
        /// uses decimal division and remainder.
        /// </summary>
        private decimal _RS_ContactCount = 1;

        /// <summary>
        /// Both assignments go through the property setters, so CommandStation.PropertyChange is
        /// called during construction, while PropertyChanged cannot have subscribers yet.
        /// </summary>
        internal RSBus()
        {
            // Every entry has the same bit pattern and leaves Mod unassigned; this table stays in
            // place until RS_ContactCount is set to a different value.
            RS_Contacts = new ContactSet[] {
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false },
                new ContactSet { Bit0 = true, Bit1 = false, Bit2 = false, Bit3 = true, Bit4 = true, Bit5 = false, Bit6 = true, Bit7 = false } };

            // All 128 flags start false. ContainsContact loops over exactly 128 indices, so this
            // length must stay in step with it. While every flag is false, any RS_ContactCount
            // change produces an empty RS_Contacts.
            RS_Modules = new bool[128];
        }

        #region I/O
        public bool RS_Enabled
        {
            get { return _RS_Enabled; }
            set
            {
                // Assigning the value already stored raises no event and makes no
                // CommandStation.PropertyChange call; the other setters below follow the same
                // pattern.
                if (_RS_Enabled != value)
                    NotifyPropertyChanged(ref _RS_Enabled, value);
            }
        }

        public bool RS_Timing
        {
            get { return _RS_Timing; }
            set
            {
                if (_RS_Timing != value)
                    NotifyPropertyChanged(ref _RS_Timing, value);
            }
        }

        public bool RS_ReportAfterPowerOn
        {
            get { return _RS_ReportAfterPowerOn; }
            set
            {
                if (_RS_ReportAfterPowerOn != value)
                    NotifyPropertyChanged(ref _RS_ReportAfterPowerOn, value);
            }
        }

        public int RS_ReportDelay
        {
            get { return _RS_ReportDelay; }
            set
            {
                if (_RS_ReportDelay != value)
                    NotifyPropertyChanged(ref _RS_ReportDelay, value);
            }
        }

        public bool RS_ScanAtPowerOff
        {
            get { return _RS_ScanAtPowerOff; }
            set
            {
                if (_RS_ScanAtPowerOff != value)
                    NotifyPropertyChanged(ref _RS_ScanAtPowerOff, value);
            }
        }

        public int RS_FirstContact
        {
            get { return _RS_FirstContact; }
            set
            {
                if (_RS_FirstContact != value)
                    NotifyPropertyChanged(ref _RS_FirstContact, value);
            }
        }

        /// <summary>
        /// Not serialized: after deserialization the count is back at its initializer value 1, and
        /// RS_Contacts still holds the constructor table.
        /// </summary>
        [XmlIgnore]
        public decimal RS_ContactCount
        {
            get { return _RS_ContactCount; }
            set
            {
                if (_RS_ContactCount != value)
                {
                    // The count is announced before RS_Contacts is rebuilt, so a handler for
                    // RS_ContactCount still sees the old sets; the new sets are announced
                    // afterwards.
                    NotifyPropertyChanged(ref _RS_ContactCount, value);

                    //update RS_Contacts
                    ContactSet[] tmp = new ContactSet[(int)value / 8 + (value % 8 == 0 ? 0 : 1)];     //generate array of needed length
                    // Declared outside the loop so each set takes the next enabled module after
                    // the one used before it, and no module is assigned twice.
                    int module = 0;
                    for (int i = 0; i != tmp.Length; i++)       //and add new set sequencially
                    {
                        // Skip disabled modules, starting from the position where the previous set
                        // stopped.
                        while (module != RS_Modules.Length && RS_Modules[module] == false)
                            module++;
                        if (module == RS_Modules.Length)        //no enabled module left: only as many sets as modules
                        {
                            // With fewer enabled modules than sets needed, the array is cut to the
                            // sets filled so far; for example, 20 contacts with one enabled module
                            // gives a single set.
                            System.Array.Resize(ref tmp, i);
                            break;
                        }
                        tmp[i] = new ContactSet();
                        tmp[i].Mod = module;                    //must set corresponding module...
                        // Only bits whose overall position i*8+n lies below value are cleared; the
                        // rest keep whatever a new ContactSet starts with. For value 10 with
                        // modules 2 and 5 enabled, set 0 gets Mod 2 with all eight bits cleared,
                        // and set 1 gets Mod 5 with only Bit0 and Bit1 cleared.
                        if (i * 8 < value)
                            tmp[i].Bit0 = false;
                        if (i * 8 + 1 < value)
                            tmp[i].Bit1 = false;
                        if (i * 8 + 2 < value)
                            tmp[i].Bit2 = false;
                        if (i * 8 + 3 < value)
                            tmp[i].Bit3 = false;
                        if (i * 8 + 4 < value)
                            tmp[i].Bit4 = false;
                        if (i * 8 + 5 < value)
                            tmp[i].Bit5 = false;
                        if (i * 8 + 6 < value)
                            tmp[i].Bit6 = false;
                        if (i * 8 + 7 < value)
                            tmp[i].Bit7 = false;

                        // Step past the module just assigned, so the search for the next set
                        // starts after it.
                        module++;
                    }
                    // A new array reference, so the RS_Contacts setter's reference comparison sees
                    // a change and notifies.
                    RS_Contacts = tmp;
                }
            }
        }

        /// <summary>
        /// The private setter is only used by the constructor. Elements can still be written
        /// through the getter, but such writes raise no event and do not rebuild RS_Contacts until
        /// RS_ContactCount changes.
        /// </summary>
        [XmlIgnore]
        public bool[] RS_Modules
        {
            get { return _RS_Modules; }
            private set
            {
                if (_RS_Modules != value)
                    NotifyPropertyChanged(ref _RS_Modules, value);
            }
        }

        /// <summary>
        /// The comparison is by reference: assigning another array notifies, while changing a
        /// ContactSet inside the current array does not.
        /// </summary>
        [XmlIgnore]
        public ContactSet[] RS_Contacts
        {
            get { return _RS_Contacts; }
            set
            {
                if (_RS_Contacts != value)
                    NotifyPropertyChanged(ref _RS_Contacts, value);
            }
        }
        #endregion

        /// <summary>
        /// True when contact lies in the eight-contact range of any enabled module. Module i covers
        /// i*8+RS_FirstContact up to, but excluding, (i+1)*8+RS_FirstContact. With RS_FirstContact
        /// 1 and module 2 enabled, contacts 17 to 24 match. RS_ContactCount and RS_Contacts play no
        /// part in the result.
        /// </summary>
        public bool ContainsContact(int contact)
        {
            // Fixed at 128 to match the length of the RS_Modules array created in the constructor.
            for (int i=0;i!=128;i++)
            {
                if (RS_Modules[i] && contact>=i*8+RS_FirstContact && contact<(i+1)*8+RS_FirstContact)
                    return true;
            }
            return false;
        }
        #region INotify
        /// <summary>
        /// Raised with the property name once a new value is stored; the DCC setters below announce
        /// derived names through the same kind of event.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does not compare values; callers do that first. CallerMemberName fills info with the
        /// calling property's name when no name is passed. Handlers run between the two
        /// CommandStation.PropertyChange calls, so the value is already stored when they run. The
        /// returned value is not used by any caller here.
        /// </summary>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, [CallerMemberName]string info = "")
        {
            CommandStation.PropertyChange(true);
            setval = newval;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            CommandStation.PropertyChange(false);
            return newval;
        }
        #endregion
    }
    /// <summary>
    /// DCC settings whose defaults come from the field initializers; FirstTurnoutModule also backs
    /// the derived UseRCN_213 and UseMultiMAUS.
    /// </summary>
    public class DCC : INotifyPropertyChanged
    {
        private int _TrackPolarity = -1;
        private bool _AutoPolarity = true;
        private bool _LDT_Decoders = false;
        private bool _Accessory_NOP = false;
        private bool _RailComCutout = true;
        private bool _RefreshFL_F4 = true;
        private bool _RefreshF5_F8 = true;
        private bool _RefreshF9_F12 = true;
        private bool _RefreshF13_F20 = true;
        private bool _RefreshF21_F28 = true;
        private int _MaxTrackCurrent = 1500;
        private int _ShortCircuitDelay = 30;
        private int _LastShortAddress = 126;
        private int _DefaultSpeedSteps = 0;
        /// <summary>
        /// The default of 1 makes UseRCN_213 start true and UseMultiMAUS start false.
        /// </summary>
        private int _FirstTurnoutModule = 1;
        private int _MaxTurnoutOnTime = 150;
        private int _MinTurnoutOnTime = 50;

        private int _TurnoutRepeat = 12;
        private int _PreambleBits = 16;

        private int _SpeedRepeat = 5;
        private int _FL_F4Repeat = 5;
        private int _F5_F8Repeat = 5;
        private int _F9_F12Repeat = 8;
        private int _F13_F20Repeat = 8;
        private int _F21_F28Repeat = 8;
        private int _F29_F63Repeat = 8;

        public int TrackPolarity
        {
            get { return _TrackPolarity; }
            set
            {
                if (_TrackPolarity != value)
                    NotifyPropertyChanged(ref _TrackPolarity, value);
            }
        }

        public bool AutoPolarity
        {
            get { return _AutoPolarity; }
            set
            {
                if (_AutoPolarity != value)
                    NotifyPropertyChanged(ref _AutoPolarity, value);
            }
        }

        public bool LDT_Decoders
        {
            get { return _LDT_Decoders; }
            set
            {
                if (_LDT_Decoders != value)
                    NotifyPropertyChanged(ref _LDT_Decoders, value);
            }
        }

        public bool Accessory_NOP
        {
            get { return _Accessory_NOP; }
            set
            {
                if (_Accessory_NOP != value)
                    NotifyPropertyChanged(ref _Accessory_NOP, value);
            }
        }

        public bool RailComCutout
        {
            get { return _RailComCutout; }
            set
            {
                if (_RailComCutout != value)
                    NotifyPropertyChanged(ref _RailComCutout, value);
            }
        }

        public bool RefreshFL_F4
        {
            get { return _RefreshFL_F4; }
            set
            {
                if (_RefreshFL_F4 != value)
                    NotifyPropertyChanged(ref _RefreshFL_F4, value);
            }
        }

        public bool RefreshF5_F8
        {
            get { return _RefreshF5_F8; }
            set
            {
                if (_RefreshF5_F8 != value)
                    NotifyPropertyChanged(ref _RefreshF5_F8, value);
            }
        }

        public bool RefreshF9_F12
        {
            get { return _RefreshF9_F12; }
            set
            {
                if (_RefreshF9_F12 != value)
                    NotifyPropertyChanged(ref _RefreshF9_F12, value);
            }
        }

        public bool RefreshF13_F20
        {
            get { return _RefreshF13_F20; }
            set
            {
                if (_RefreshF13_F20 != value)
                    NotifyPropertyChanged(ref _RefreshF13_F20, value);
            }
        }

        public bool RefreshF21_F28
        {
            get { return _RefreshF21_F28; }
            set
            {
                if (_RefreshF21_F28 != value)
                    NotifyPropertyChanged(ref _RefreshF21_F28, value);
            }
        }

        public int MaxTrackCurrent
        {
            get { return _MaxTrackCurrent; }
            set
            {
                if (_MaxTrackCurrent != value)
                    NotifyPropertyChanged(ref _MaxTrackCurrent, value);
            }
        }

        public int ShortCircuitDelay
        {
            get { return _ShortCircuitDelay; }
            set
            {
                if (_ShortCircuitDelay != value)
                    NotifyPropertyChanged(ref _ShortCircuitDelay, value);
            }
        }

        public int LastShortAddress
        {
            get { return _LastShortAddress; }
            set
            {
                if (_LastShortAddress != value)
                    NotifyPropertyChanged(ref _LastShortAddress, value);
            }
        }

        public int DefaultSpeedSteps
        {
            get { return _DefaultSpeedSteps; }
            set
            {
                if (_DefaultSpeedSteps != value)
                    NotifyPropertyChanged(ref _DefaultSpeedSteps, value);
            }
        }

        public int FirstTurnoutModule
        {
            get { return _FirstTurnoutModule; }
            set
            {
                if (_FirstTurnoutModule != value)
                {
                    // Stores the number first, so the getters of both derived properties already
                    // return the new state when their events follow.
                    NotifyPropertyChanged(ref _FirstTurnoutModule, value);
                    // Throwaway ref target: the helper writes into it and that value is discarded;
                    // the calls below are made only for their events and their PropertyChange
                    // bracket.
                    bool tmp = false;
                    // Changing the value from 0 to 4 raises FirstTurnoutModule, then UseRCN_213,
                    // then UseMultiMAUS, each between its own pair of
                    // CommandStation.PropertyChange calls.
                    NotifyPropertyChanged(ref tmp, _FirstTurnoutModule != 0, "UseRCN_213");
                    NotifyPropertyChanged(ref tmp, _FirstTurnoutModule == 0, "UseMultiMAUS");
                }
            }
        }
        /// <summary>
        /// Derived from FirstTurnoutModule, which is the value actually serialized, so this
        /// property is skipped by XmlSerializer.
        /// </summary>
        [XmlIgnore]
        public bool UseRCN_213
        {
            get { return FirstTurnoutModule != 0; }
            set
            {
                // Acts only when the boolean flips: setting true while FirstTurnoutModule is 3
                // leaves 3 in place. Setting false and then true yields 1, not the earlier 3.
                if ((FirstTurnoutModule != 0) != value)
                {
                    bool tmp = false;
                    // Goes through the FirstTurnoutModule setter, which already announces both
                    // derived names; the two calls that follow announce them again, so each
                    // derived name is raised twice per flip.
                    FirstTurnoutModule = value ? 1 : 0;
                    NotifyPropertyChanged(ref tmp, value, "UseRCN_213");
                    NotifyPropertyChanged(ref tmp, !value, "UseMultiMAUS");
                }
            }
        }
        /// <summary>
        /// The exact inverse of UseRCN_213, with no storage of its own; setting it flips UseRCN_213
        /// and so FirstTurnoutModule between 0 and 1.
        /// </summary>
        [XmlIgnore]
        public bool UseMultiMAUS
        {
            get { return !UseRCN_213; }
            set { UseRCN_213 = !value; }
        }
        public int MaxTurnoutOnTime
        {
            get { return _MaxTurnoutOnTime; }
            set
            {
                if (_MaxTurnoutOnTime != value)
                    NotifyPropertyChanged(ref _MaxTurnoutOnTime, value);
            }
        }

        public int MinTurnoutOnTime
        {
            get { return _MinTurnoutOnTime; }
            set
            {
                if (_MinTurnoutOnTime != value)
                    NotifyPropertyChanged(ref _MinTurnoutOnTime, value);
            }
        }

        public int TurnoutRepeat
        {
            get { return _TurnoutRepeat; }
            set
            {
                if (_TurnoutRepeat != value)
                    NotifyPropertyChanged(ref _TurnoutRepeat, value);
            }
        }

        public int PreambleBits
        {
            get { return _PreambleBits; }
            set
            {
                if (_PreambleBits != value)
                    NotifyPropertyChanged(ref _PreambleBits, value);
            }
        }

        public int SpeedRepeat
        {
            get { return _SpeedRepeat; }
            set
            {
                if (_SpeedRepeat != value)
                    NotifyPropertyChanged(ref _SpeedRepeat, value);
            }
        }

        public int FL_F4Repeat
        {
            get { return _FL_F4Repeat; }
            set
            {
                if (_FL_F4Repeat != value)
                    NotifyPropertyChanged(ref _FL_F4Repeat, value);
            }
        }

        public int F5_F8Repeat
        {
            get { return _F5_F8Repeat; }
            set
            {
                if (_F5_F8Repeat != value)
                    NotifyPropertyChanged(ref _F5_F8Repeat, value);
            }
        }

        public int F9_F12Repeat
        {
            get { return _F9_F12Repeat; }
            set
            {
                if (_F9_F12Repeat != value)
                    NotifyPropertyChanged(ref _F9_F12Repeat, value);
            }
        }

        public int F13_F20Repeat
        {
            get { return _F13_F20Repeat; }
            set
            {
                if (_F13_F20Repeat != value)
                    NotifyPropertyChanged(ref _F13_F20Repeat, value);
            }
        }

        public int F21_F28Repeat
        {
            get { return _F21_F28Repeat; }
            set
            {
                if (_F21_F28Repeat != value)
                    NotifyPropertyChanged(ref _F21_F28Repeat, value);
            }
        }

        public int F29_F63Repeat
        {
            get { return _F29_F63Repeat; }
            set
            {
                if (_F29_F63Repeat != value)
                    NotifyPropertyChanged(ref _F29_F63Repeat, value);
            }
        }

        #region INotify

        /// <summary>
        /// Raised for the stored properties and, through FirstTurnoutModule and UseRCN_213, for the
        /// two derived booleans.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Works the same way as the RSBus helper: it brackets the assignment and the event with
        /// CommandStation.PropertyChange(true) and (false), and it does no comparison of its own.
        /// </summary>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, [CallerMemberName]string info = "")
        {
            CommandStation.PropertyChange(true);
            setval = newval;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));

            CommandStation.PropertyChange(false);
            return newval;
        }
        #endregion
    }
}
