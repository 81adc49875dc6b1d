/*
 * Holds two groups of bus settings as observable objects, XNET and RBus. Every property setter
 * compares the new value with the stored field, and only on a change routes it through a private
 * NotifyPropertyChanged. That helper places the assignment and the PropertyChanged event between
 * CommandStation.PropertyChange(true) and PropertyChange(false). XNET also derives state: setting
 * R_BusScanCycle toggles R_BusEnabled, and setting R_BusContactCount rebuilds R_BusContacts from
 * R_BusContactCount0. For that reason R_BusContactCount0 must be set before R_BusContactCount.
 * ContainsContact answers range queries from R_BusFirstContact and the two partial counts.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace SolriRo
{
  /// <summary>
  /// Properties without [XmlIgnore] take part in XML serialization; the marked ones are left out of
  /// it.
  /// </summary>
  public class XNET : INotifyPropertyChanged
  {
    /// <summary>
    /// Every setter follows one pattern: an equal value is dropped without an event, and no range
    /// check is done, so any int or bool is stored as given.
    /// </summary>
    public bool XnetEnabled { get { return _XnetEnabled; } set { if (_XnetEnabled != value) NotifyPropertyChanged(ref _XnetEnabled,value,"XnetEnabled"); } } bool _XnetEnabled=true;
    public int XnetVersion { get { return _XnetVersion; } set { if (_XnetVersion != value) NotifyPropertyChanged(ref _XnetVersion, value, "XnetVersion"); } } int _XnetVersion=54;
    public int XnetStation { get { return _XnetStation; } set { if (_XnetStation != value) NotifyPropertyChanged(ref _XnetStation, value, "XnetStation"); } } int _XnetStation=18;
    public bool InvertTurnouts { get { return _InvertTurnouts; } set { if (_InvertTurnouts != value) NotifyPropertyChanged(ref _InvertTurnouts, value, "InvertTurnouts"); } } bool _InvertTurnouts=true;
    public bool BroadcastLocoInfo { get { return _BroadcastLocoInfo; } set { if (_BroadcastLocoInfo != value) NotifyPropertyChanged(ref _BroadcastLocoInfo, value, "BroadcastLocoInfo"); } } bool _BroadcastLocoInfo=true;
    public int FeedbackBaseModule { get { return _FeedbackBaseModule; } set { if (_FeedbackBaseModule != value) NotifyPropertyChanged(ref _FeedbackBaseModule, value, "FeedbackBaseModule"); } } int _FeedbackBaseModule=64;
    public int FeedbackFromModule { get { return _FeedbackFromModule; } set { if (_FeedbackFromModule != value) NotifyPropertyChanged(ref _FeedbackFromModule, value, "FeedbackFromModule"); } } int _FeedbackFromModule=64;
    public bool R_BusEnabled { get { return _R_BusEnabled; } set { if (_R_BusEnabled != value) NotifyPropertyChanged(ref _R_BusEnabled, value, "R_BusEnabled"); } } bool _R_BusEnabled=true;
    public bool R_BusReportAfterPowerOn { get { return _R_BusReportAfterPowerOn; } set { if (_R_BusReportAfterPowerOn != value) NotifyPropertyChanged(ref _R_BusReportAfterPowerOn, value, "R_BusReportAfterPowerOn"); } } bool _R_BusReportAfterPowerOn=true;
    public int R_BusReportDelay { get { return _R_BusReportDelay; } set { if (_R_BusReportDelay != value) NotifyPropertyChanged(ref _R_BusReportDelay, value, "R_BusReportDelay"); } } int _R_BusReportDelay=700;
    public bool R_BusScanAtPowerOff { get { return _R_BusScanAtPowerOff; } set { if (_R_BusScanAtPowerOff != value) NotifyPropertyChanged(ref _R_BusScanAtPowerOff, value, "R_BusScanAtPowerOff"); } } bool _R_BusScanAtPowerOff=false;
    public int R_BusFirstContact { get { return _R_BusFirstContact; } set { if (_R_BusFirstContact != value) NotifyPropertyChanged(ref _R_BusFirstContact, value, "R_BusFirstContact"); } } int _R_BusFirstContact=16;
    /// <summary>
    /// A value of 0 is not stored: it switches R_BusEnabled off and stores 50 instead. Any nonzero
    /// value switches R_BusEnabled on. Setting 0 while the cycle is already 50 still raises the
    /// event, because the equality check runs before the substitution.
    /// </summary>
    [XmlIgnore] public int R_BusScanCycle { get { return _R_BusScanCycle; } set { if (_R_BusScanCycle != value) { if (value == 0) { R_BusEnabled = false; value = 50; } else R_BusEnabled = true; NotifyPropertyChanged(ref _R_BusScanCycle, value, "R_BusScanCycle"); } } } int _R_BusScanCycle=50;
    /// <summary>
    /// Rebuilds R_BusContacts with one ContactSet per started group of eight contacts. A count of
    /// 160 gives 20 sets; 20 gives 2 full sets plus 1 for the remainder, so 3. The count is stored
    /// by the helper and then stored again from its return value.
    /// </summary>
    [XmlIgnore] public decimal R_BusContactCount { get { return _R_BusContactCount; } set { if (_R_BusContactCount != value) { _R_BusContactCount=NotifyPropertyChanged(ref _R_BusContactCount, value, "R_BusContactCount"); ContactSet[] s = new ContactSet[(int)value/8+(value%8!=0?1:0)];
    // Sets below R_BusContactCount0/8 are numbered from 0, and later sets restart at 10. With
    // R_BusContactCount0 = 40, sets 0..4 get Mod 0..4 and set 5 gets Mod 10. With the default -1,
    // no set is below the bound and (int)-1/8 is 0, so every Mod is i+10. R_BusContactCount0 is
    // read only here, so changing it afterwards does not renumber the sets.
    for (int i=0; i!=s.Length; ++i) { s[i]=new ContactSet(); s[i].Mod=i<R_BusContactCount0/8? i: i-(int)R_BusContactCount0/8+10;
    // Only bits whose contact index lies below the count are set false. For a count of 20, set 2
    // gets Bit0..Bit3 set, and its Bit4..Bit7 keep whatever a new ContactSet holds.
    if (i*8<value) s[i].Bit0=false; if (i*8+1<value) s[i].Bit1=false; if (i*8+2<value) s[i].Bit2=false; if (i*8+3<value) s[i].Bit3=false; if (i*8+4<value) s[i].Bit4=false; if (i*8+5<value) s[i].Bit5=false; if (i*8+6<value) s[i].Bit6=false; if (i*8+7<value) s[i].Bit7=false; }
    // Assigning through the property raises the R_BusContacts notification after the count
    // notification.
    R_BusContacts=s; } } } decimal _R_BusContactCount=160;
    /// <summary>
    /// Both partial counts start at -1, which leaves both ranges in ContainsContact empty.
    /// </summary>
    [XmlIgnore] public decimal R_BusContactCount0 { get { return _R_BusContactCount0; } set { if (_R_BusContactCount0 != value) { NotifyPropertyChanged(ref _R_BusContactCount0, value, "R_BusContactCount0"); }}} decimal _R_BusContactCount0=-1;
    [XmlIgnore] public decimal R_BusContactCount1 { get { return _R_BusContactCount1; } set { if (_R_BusContactCount1 != value) { NotifyPropertyChanged(ref _R_BusContactCount1, value, "R_BusContactCount1"); }}} decimal _R_BusContactCount1=-1;
    /// <summary>
    /// Arrays are compared by reference, so a new array with equal contents still notifies, while
    /// changing elements in place does not.
    /// </summary>
    [XmlIgnore] public ContactSet[] R_BusContacts { get { return _R_BusContacts; } set { if (_R_BusContacts!=value)  NotifyPropertyChanged(ref _R_BusContacts, value, "R_BusContacts"); } } ContactSet[] _R_BusContacts;
    /// <summary>
    /// Checks two ranges: [R_BusFirstContact, R_BusFirstContact+R_BusContactCount0), and a second
    /// one starting 80 contacts further, [R_BusFirstContact+80,
    /// R_BusFirstContact+80+R_BusContactCount1). With first contact 16 and counts 40 and 16,
    /// contacts 16..55 and 96..111 return true, and 56..95 return false.
    /// </summary>
    public bool ContainsContact(int contact) { if (contact >= R_BusFirstContact && contact < R_BusFirstContact + R_BusContactCount0) return true;
      else if (contact >= R_BusFirstContact + 80 && contact < R_BusFirstContact + 80 + R_BusContactCount1) return true;
      else return false; }

    /// <summary>
    /// Starts with 20 sets of eight cleared bits, which matches the default count of 160; Mod is
    /// left at its default. Because the array is assigned through the property setter, construction
    /// already calls CommandStation.PropertyChange.
    /// </summary>
    internal XNET()
    { R_BusContacts = new ContactSet[]
      { new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false},
        new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false},
        new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false},
        new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false},
        new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}, new ContactSet() { Bit0=false,Bit1=false,Bit2=false,Bit3=false,Bit4=false,Bit5=false,Bit6=false,Bit7=false}
      }; }
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Stores newval into the referenced field and returns it, so a setter can reuse it in an
    /// expression.
    /// </summary>
    T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
    { CommandStation.PropertyChange(true);
      setval=newval;
      // Handlers receive only the property name and must read the new value back from the object.
      if (PropertyChanged!=null) PropertyChanged(this, new PropertyChangedEventArgs(info));
      CommandStation.PropertyChange(false);
      return newval; }
  }
  /// <summary>
  /// A second settings group with the same change pattern as XNET but no derived properties; none
  /// of its properties is excluded from XML serialization.
  /// </summary>
  public class RBus : INotifyPropertyChanged
  {
    public bool XBusEnabled { get { return _XBusEnabled; } set { if (_XBusEnabled != value) NotifyPropertyChanged(ref _XBusEnabled, value, "XBusEnabled"); } } bool _XBusEnabled=false;
    /// <summary>
    /// The version, station and address values are stored as given, with no validation.
    /// </summary>
    public int XBusVersion { get { return _XBusVersion; } set { if (_XBusVersion != value) NotifyPropertyChanged(ref _XBusVersion,value, "XBusVersion"); } } int _XBusVersion=0x10;
    public int XBusStation { get { return _XBusStation; } set { if (_XBusStation != value) NotifyPropertyChanged(ref _XBusStation, value, "XBusStation"); } } int _XBusStation=0;
    public int XBusAddress { get { return _XBusAddress; } set { if (_XBusAddress != value) NotifyPropertyChanged(ref _XBusAddress, value, "XBusAddress"); } } int _XBusAddress=7;
    public bool InvertTurnouts { get { return _InvertTurnouts; } set { if (_InvertTurnouts != value) NotifyPropertyChanged(ref _InvertTurnouts, value, "InvertTurnouts"); } } bool _InvertTurnouts=true;
    public int FeedbackBaseModule { get { return _FeedbackBaseModule; } set { if (_FeedbackBaseModule != value) NotifyPropertyChanged(ref _FeedbackBaseModule, value, "FeedbackBaseModule"); } } int _FeedbackBaseModule=64;
    public bool RBusEnabled { get { return _RBusEnabled; } set { if (_RBusEnabled != value) NotifyPropertyChanged(ref _RBusEnabled, value, "RBusEnabled"); } } bool _RBusEnabled=false;
    public int RBusModule { get { return _RBusModule; } set { if (_RBusModule != value) NotifyPropertyChanged(ref _RBusModule, value, "RBusModule"); } } int _RBusModule=1;
    /// <summary>
    /// RBusModule and RBusCount are stored independently: nothing here checks them against each
    /// other or builds any array from them.
    /// </summary>
    public int RBusCount { get { return _RBusCount; } set { if (_RBusCount != value) NotifyPropertyChanged(ref _RBusCount, value, "RBusCount"); } } int _RBusCount=2;
    public bool RBusReportAfterPowerOn { get { return _RBusReportAfterPowerOn; } set { if (_RBusReportAfterPowerOn != value) NotifyPropertyChanged(ref _RBusReportAfterPowerOn, value, "RBusReportAfterPowerOn"); } } bool _RBusReportAfterPowerOn=true;
    public int RBusReportDelay { get { return _RBusReportDelay; } set { if (_RBusReportDelay != value) NotifyPropertyChanged(ref _RBusReportDelay, value, "RBusReportDelay"); } } int _RBusReportDelay=700;

    /// <summary>
    /// All fields start from their declared initializers; the constructor adds nothing.
    /// </summary>
    internal RBus() { }
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Same helper as in XNET; it raises this object's own PropertyChanged event inside the
    /// CommandStation.PropertyChange(true)/(false) calls.
    /// </summary>
    T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
    { CommandStation.PropertyChange(true);
      setval=newval;
      if (PropertyChanged!=null) PropertyChanged(this, new PropertyChangedEventArgs(info));
      CommandStation.PropertyChange(false);
      return newval; }
  }
}
