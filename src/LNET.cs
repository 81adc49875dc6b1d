/*
 * Holds option values, booster readings, contact sets and LNCV working values in one object that a
 * property grid can edit and XmlSerializer can save. Every LNET setter compares the new value with
 * the stored one and, only on a change, calls NotifyPropertyChanged. That helper frames the store
 * and the PropertyChanged event between CommandStation.PropertyChange(true) and
 * PropertyChange(false). Properties marked XmlIgnore stay out of the serialized form, while the
 * others are written out and read back through the same setters. Booster, LNCV and SpecialOption
 * are plain data records with no change notification of their own.
 */
#define S88
#define SENSOR

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Text;
using System.ComponentModel;

namespace SolriRo
{
    /// <summary>
    /// Plain record for one booster's reading; setting its members raises no event and does not
    /// pass through LNET's notification path.
    /// </summary>
    public class Booster
    {
        #region Properties
        public String Product { get; set; }
        public int Artnum { get; set; }
        public int Module { get; set; }
        public decimal Current { get; set; }
        public decimal Temperature { get; set; }
        /// <summary>
        /// Not set by the LNET constructor, so the preset boosters keep 0 here.
        /// </summary>
        public Int64 LastSeen { get; set; }
        #endregion
    }

    /// <summary>
    /// Plain record grouping product, module, CV number and value; unlike LNET's LNCV* properties,
    /// it raises no change events when a member is set.
    /// </summary>
    public class LNCV
    {
        #region Properties
        public int Product { get; set; }
        public int Module { get; set; }
        public int CV { get; set; }
        public int Value { get; set; }
        #endregion
    }

    /// <summary>
    /// Carries an option number with its value, bounds and default as plain data; the setters store
    /// any int, so nothing here keeps Value between MinVal and MaxVal.
    /// </summary>
    public class SpecialOption
    {
        #region Properties
        public int SO { get; set; }
        public int Value { get; set; }
        public int MinVal { get; set; }
        public int MaxVal { get; set; }
        public int DefVal { get; set; }
        #endregion
    }

    /// <summary>
    /// ExpandableObjectConverter lets a property grid show an LNET instance as a nested, expandable
    /// entry; Category, DisplayName and Description on the properties supply the grid's grouping,
    /// labels and help text.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class LNET : System.ComponentModel.INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// XmlIgnore keeps the booster list out of XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public List<Booster> Boosters
        {
            get { return _Boosters; }
            // The comparison is by reference: assigning the same list instance does nothing, and
            // adding or removing items through the list raises no PropertyChanged.
            set { if (_Boosters != value) NotifyPropertyChanged(ref _Boosters, value, "Boosters"); }
        }

        [Category("Options")]
        [DisplayName("Kurzschluss-Melder Löschtakt (la)")]
        [Description("Kann für bestimmte DC-Decoder benötigt werden.")]
        [XmlIgnore]
        public int Purge_Time
        {
            get { return _Purge_Time; }
            // Same pattern as every LNET setter: an equal value is dropped before
            // NotifyPropertyChanged, so assigning 0 while the field already holds 0 fires neither
            // CommandStation.PropertyChange nor PropertyChanged.
            set { if (_Purge_Time != value) NotifyPropertyChanged(ref _Purge_Time, value, "Purge_Time"); }
        }

        [Category("Options")]
        [DisplayName("Integr.-Uhr Taktverhältnis (la)")]
        [XmlIgnore]
        public int FastClock_Rate
        {
            get { return _FastClock_Rate; }
            set { if (_FastClock_Rate != value) NotifyPropertyChanged(ref _FastClock_Rate, value, "FastClock_Rate"); }
        }

        /// <summary>
        /// No XmlIgnore here, so this flag is written by XmlSerializer and, on reading, assigned
        /// through the setter, which notifies only if the read value differs from the default
        /// false.
        /// </summary>
        [Category("Options")]
        [DisplayName("FRED-Takt")]
        public bool FRED_Timing
        {
            get { return _FRED_Timing; }
            set { if (_FRED_Timing != value) NotifyPropertyChanged(ref _FRED_Timing, value, "FRED_Timing"); }
        }

        [Category("Options")]
        [DisplayName("Baudraten-Tuning")]
        [Description("Damit wird die LocoNet-Baudrate eingestellt/abgeglichen.")]
        public int Baudrate_Tuning
        {
            get { return _Baudrate_Tuning; }
            set
            {
                if (_Baudrate_Tuning != value)
                    NotifyPropertyChanged(ref _Baudrate_Tuning, value, "Baudrate_Tuning");
            }
        }

        /// <summary>
        /// XmlIgnore, so each new instance starts from the field initializer's "IB" and no saved
        /// value replaces it.
        /// </summary>
        [Category("Options")]
        [DisplayName("Kennung der Zentrale")]
        [Description("Zweistellige Kennung der Zentrale: Standard LN-Master: IB, kein LN-Master: --.")]
        [XmlIgnore]
        public String CommandStationID
        {
            get { return _CommandStationID; }
            set
            {
                // String != compares contents, not references, so an equal string built elsewhere
                // raises no event; any length is kept, and null is stored as well.
                if (_CommandStationID != value)
                    NotifyPropertyChanged(ref _CommandStationID, value, "CommandStationID");
            }
        }

        [Category("Options")]
        [DisplayName("Komparator-Tuning")]
        [Description("Komparator-Schaltschwelle (Schiene ein/aus).")]
        public decimal Comparator_Tuning
        {
            get { return _Comparator_Tuning; }
            // Decimal equality ignores scale: 1.0M and 1.00M compare equal, so switching between
            // them raises no event and the old scale stays stored.
            set { if (_Comparator_Tuning != value) NotifyPropertyChanged(ref _Comparator_Tuning, value, "Comparator_Tuning"); }
        }

        [Category("Options")]
        [DisplayName("Senden nach Einschalten")]
        [Description("Reports nach dem Einschalten senden.Stellen Sie sicher, daß für jeden Reportbereich ein Weiterleite-Delay gesetzt wurde, um einen Überlauf des Eingangspuffers der Zentrale zu verhindern.")]
        public bool LN_ReportAfterPowerOn
        {
            get { return _LN_ReportAfterPowerOn; }
            set { if (_LN_ReportAfterPowerOn != value) NotifyPropertyChanged(ref _LN_ReportAfterPowerOn, value, "LN_ReportAfterPowerOn"); }
        }

        [Category("Options")]
        [DisplayName("ALLE Reports weiterleiten")]
        [Description("Alle Reports ungeprüft an LocoNet-Zentrale weiterleiten.")]
        [XmlIgnore]
        public bool LN_ReportAll
        {
            get { return _LN_ReportAll; }
            set { if (_LN_ReportAll != value) NotifyPropertyChanged(ref _LN_ReportAll, value, "LN_ReportAll"); }
        }

        [Category("Options")]
        [DisplayName("Intervall Sense Report (* 0,4mS) (alle S88 + FRed)")]
        [Description("0,4-mS-Einheiten entspricht der Sample-Geschwindigkeit (0-255), mit welcher alle S88-Busse neu abgefragt werden. 0 für autom. Anpassung an die Anzahl der S88_Kontakte, empfohlener Wert 200 für FRed + ein S88-Bus.")]
        public int SenseReport
        {
            get { return _SenseReport; }
            set
            {
                // Stored as given; this setter checks no range, so the 0–255 span named in the
                // Description is left to whoever assigns the value.
                if (_SenseReport != value)
                    NotifyPropertyChanged(ref _SenseReport, value, "SenseReport");
            }
        }

        [Category("Options")]
        [DisplayName("Intervall RailCommReport (*1,6mS) (alle RˇCom-e)")]
        [Description("1,6-mS-Einheiten entspricht der Sample-Geschwindigkeit (0-255), mit welcher die RailCom-Belegmelder (Lokkennungen) neu abgefragt werden. 2 für RailCom.")]
        public int RailComReport
        {
            get { return _RailComReport; }
            set
            {
                // Same unchecked int as SenseReport, serialized because it carries no XmlIgnore.
                if (_RailComReport != value)
                    NotifyPropertyChanged(ref _RailComReport, value, "RailComReport");
            }
        }

        /// <summary>
        /// Only swapping in a different array raises PropertyChanged; changing bits inside an
        /// existing ContactSet element raises nothing here.
        /// </summary>
        [XmlIgnore]
        public ContactSet[] LN_Contacts
        {
            get { return _LN_Contacts; }
            private set { if (_LN_Contacts != value) NotifyPropertyChanged(ref _LN_Contacts, value, "LN_Contacts"); }
        }
        /// <summary>
        /// Public route to the private setter: passing the current array is a no-op, while passing
        /// null stores null and notifies.
        /// </summary>
        public void SetLN_Contacts(ContactSet[] contacts) { LN_Contacts = contacts; }

        /// <summary>
        /// The LNCV* properties are XmlIgnore working values, starting at product 0, module 1, CV
        /// 0, value 0 and status "--" from the field initializers.
        /// </summary>
        [Category("LNCV")]
        [DisplayName("Wert")]
        [XmlIgnore]
        public int LNCVProduct
        {
            get { return _LNCVProduct; }
            set { if (_LNCVProduct != value) NotifyPropertyChanged(ref _LNCVProduct, value, "LNCVProduct"); }
        }

        [Category("LNCV")]
        [DisplayName("Modul")]
        [XmlIgnore]
        public int LNCVAddress
        {
            get { return _LNCVAddress; }
            set { if (_LNCVAddress != value) NotifyPropertyChanged(ref _LNCVAddress, value, "LNCVAddress"); }
        }

        [Category("LNCV")]
        [DisplayName("CV")]
        [XmlIgnore]
        public int LNCVCV
        {
            get { return _LNCVCV; }
            set { if (_LNCVCV != value) NotifyPropertyChanged(ref _LNCVCV, value, "LNCVCV"); }
        }

        [Category("LNCV")]
        [DisplayName("Wert")]
        [XmlIgnore]
        public int LNCVValue
        {
            get { return _LNCVValue; }
            set { if (_LNCVValue != value) NotifyPropertyChanged(ref _LNCVValue, value, "LNCVValue"); }
        }

        [Category("LNCV")]
        [DisplayName("Status")]
        [XmlIgnore]
        public String LNCVStatus
        {
            get { return _LNCVStatus; }
            set { if (_LNCVStatus != value) NotifyPropertyChanged(ref _LNCVStatus, value, "LNCVStatus"); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Internal, so instances are created only inside this assembly. Both assignments below go
        /// through property setters, so each calls NotifyPropertyChanged, and with it
        /// CommandStation.PropertyChange, while the object is still being built, before any
        /// PropertyChanged handler can be attached.
        /// </summary>
        internal LNET()
        {
            // Every slot gets its own ContactSet, so no element is null and no two slots share an
            // object; the length is fixed by this literal and nothing in this class resizes it.
            LN_Contacts = new ContactSet[] {new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(),new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(),new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(),new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(),new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(),new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet(),
            new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet(), new ContactSet() , new ContactSet(), new ContactSet(), new ContactSet()};


            // The list is assigned first, which raises the Boosters change once, and is then
            // filled by AddRange, which raises none.
            Boosters = new List<Booster>();
            // Two preset entries for modules 2 and 3, with Current 31 and 18 and Temperature 25.8
            // and 24.0.
            Boosters.AddRange(new Booster[] { new Booster() { Product = "YD7403", Artnum = 7403, Module = 2, Current = 31, Temperature = 25.8M }, 
                                            new Booster() { Product = "YD7403", Artnum = 7403, Module = 3, Current = 18, Temperature = 24.0M }
                                        });
        }

        #endregion
        #region PropertyChanged events
        /// <summary>Event raised when a property on this object has a new value.</summary>
        [field: NonSerialized]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>Helper function called when any property setter encounters a changed value.</summary>
        /// <param name="info">Name of the property (not case-sensitive).</param>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
        {
            // No equality check happens here; the setters do it first. Each accepted change is
            // framed by one PropertyChange(true) call before the store and one
            // PropertyChange(false) call after the handlers return.
            CommandStation.PropertyChange(true);
            // The field is written through ref before the event is raised, so a handler that reads
            // the property already sees the new value.
            setval = newval;
            // The event field is null while nobody is subscribed, as during construction, hence
            // the check before invoking.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
        #endregion
        #region Member Varibles
        private List<Booster> _Boosters;
        /// <summary>
        /// Field initializers bypass the setters, so these defaults are in place without any
        /// PropertyChange call or event.
        /// </summary>
        private int _Purge_Time = 0;
        private int _FastClock_Rate = 0;
        private bool _FRED_Timing = false;
        private int _Baudrate_Tuning = 0;
        /// <summary>
        /// Starting value of CommandStationID; the setter can later replace it with any string,
        /// including null.
        /// </summary>
        private String _CommandStationID = "IB";
        private decimal _Comparator_Tuning = 0;
        private bool _LN_ReportAfterPowerOn;
        private bool _LN_ReportAll;
        private int _SenseReport = 0;
        private int _RailComReport = 0;
        /// <summary>
        /// Null only until the constructor's assignment through LN_Contacts.
        /// </summary>
        private ContactSet[] _LN_Contacts;
        private int _LNCVProduct = 0;
        /// <summary>
        /// Module starts at 1, while the other numeric LNCV fields start at 0.
        /// </summary>
        private int _LNCVAddress = 1;
        private int _LNCVCV = 0;
        private int _LNCVValue = 0;
        private String _LNCVStatus = "--";
        #endregion
    }
}
