/*
 * Holds settings as property-change-notifying classes: Programmer, BBus, CMD and Infrared each
 * expose properties whose setters go through a private NotifyPropertyChanged helper. The helper
 * calls CommandStation.PropertyChange(true) before the assignment and PropertyChange(false) after
 * the PropertyChanged event. Properties marked XmlIgnore are skipped by XmlSerializer, so they
 * hold runtime values rather than saved settings. Some boolean properties are views over another
 * backing value, and their setters raise notifications for both names. AddressStep and LocoSlot
 * are plain records that implement IComparable by Address.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using SolriRo.Properties;
namespace SolriRo {
	#region Class Definitions
	/// <summary>
	/// Holds programmer settings with their defaults, plus runtime programming state that is
	/// excluded from serialization.
	/// </summary>
	public class Programmer : INotifyPropertyChanged {
		int _MaxTrackCurrent = 750;
		/// <summary>
		/// Every setter here compares the value first, so assigning the current value raises no
		/// event and makes no PropertyChange calls.
		/// </summary>
		public int MaxTrackCurrent { get { return _MaxTrackCurrent; } set { if (_MaxTrackCurrent != value) NotifyPropertyChanged(ref _MaxTrackCurrent, value, "MaxTrackCurrent"); } }
		int _ShortCircuitDelay = 30;
		public int ShortCircuitDelay { get { return _ShortCircuitDelay; } set { if (_ShortCircuitDelay != value) NotifyPropertyChanged(ref _ShortCircuitDelay, value, "ShortCircuitDelay"); } }
		int _SwitchOverDelay = 1000;
		public int SwitchOverDelay { get { return _SwitchOverDelay; } set { if (_SwitchOverDelay != value) NotifyPropertyChanged(ref _SwitchOverDelay, value, "SwitchOverDelay"); } }
		int _PowerStableDelay = 1000;
		public int PowerStableDelay { get { return _PowerStableDelay; } set { if (_PowerStableDelay != value) NotifyPropertyChanged(ref _PowerStableDelay, value, "PowerStableDelay"); } }

		/// <summary>
		/// Both UseRESET and UseIDLE are derived from this value, so a change must notify those
		/// names as well.
		/// </summary>
		int _PowerStablePacket = 0;
		public int PowerStablePacket {
			get { return _PowerStablePacket; }
			set {
				if (_PowerStablePacket != value) {
					NotifyPropertyChanged(ref _PowerStablePacket, value, "PowerStablePacket");
					// The local variable only gives the helper a ref target, so it can raise the
					// derived-property events without touching a real field.
					bool status = false; // don't really care
					// PowerStablePacket is read after the assignment above, so these events
					// reflect the new value. For example, setting 3 gives UseIDLE false and
					// UseRESET true.
					NotifyPropertyChanged(ref status, PowerStablePacket == 0, "UseIDLE");
					NotifyPropertyChanged(ref status, PowerStablePacket != 0, "UseRESET");
				}
			}
		}
		[XmlIgnore]
		public bool UseRESET {
			get { return (PowerStablePacket != 0); }
			set {
				// Nothing happens unless the boolean meaning actually flips. If PowerStablePacket
				// is 5, setting UseRESET true keeps 5, while setting it false stores 0.
				if ((PowerStablePacket != 0) != value) {
					bool status = false;
					// This assignment goes through the PowerStablePacket setter, which already
					// raises UseIDLE and UseRESET, so listeners get both names again from the two
					// lines below.
					PowerStablePacket = value ? 1 : 0;
					NotifyPropertyChanged(ref status, (value), "UseRESET");
					NotifyPropertyChanged(ref status, (!value), "UseIDLE");
				}
				
			}
		}
		[XmlIgnore]
		public bool UseIDLE {
			// UseIDLE is always the inverse of UseRESET, and its setter routes through UseRESET so
			// the notification logic lives in one place.
			get { return !UseRESET; }
			set { UseRESET = !value; }
		}
		int _PreambleBits = 16;
		public int PreambleBits { get { return _PreambleBits; } set { if (_PreambleBits != value) NotifyPropertyChanged(ref _PreambleBits, value, "PreambleBits"); } }
		int _ResetPacketsStart = 27;
		public int ResetPacketsStart { get { return _ResetPacketsStart; } set { if (_ResetPacketsStart != value) NotifyPropertyChanged(ref _ResetPacketsStart, value, "ResetPacketsStart"); } }
		int _ProgrammingPackets = 8;
		public int ProgrammingPackets { get { return _ProgrammingPackets; } set { if (_ProgrammingPackets != value) NotifyPropertyChanged(ref _ProgrammingPackets, value, "ProgrammingPackets"); } }
		int _ResetPacketsContinue = 9;
		public int ResetPacketsContinue { get { return _ResetPacketsContinue; } set { if (_ResetPacketsContinue != value) NotifyPropertyChanged(ref _ResetPacketsContinue, value, "ResetPacketsContinue"); } }
		int _AckDeltaCurrent = 55;
		public int AckDeltaCurrent { get { return _AckDeltaCurrent; } set { if (_AckDeltaCurrent != value) NotifyPropertyChanged(ref _AckDeltaCurrent, value, "AckDeltaCurrent"); } }
		int _POMRepeat = 12;
		public int POMRepeat { get { return _POMRepeat; } set { if (_POMRepeat != value) NotifyPropertyChanged(ref _POMRepeat, value, "POMRepeat"); } }

		/// <summary>
		/// XmlIgnore keeps these per-operation values out of the saved settings.
		/// </summary>
		int _ProgAddress = 0;
		[XmlIgnore]
		public int ProgAddress { get { return _ProgAddress; } set { if (_ProgAddress != value) NotifyPropertyChanged(ref _ProgAddress, value, "ProgAddress"); } }
		int _ProgCV = 0;
		[XmlIgnore]
		public int ProgCV { get { return _ProgCV; } set { if (_ProgCV != value) NotifyPropertyChanged(ref _ProgCV, value, "ProgCV"); } }
		int _ProgValue = 0;
		[XmlIgnore]
		public int ProgValue { get { return _ProgValue; } set { if (_ProgValue != value) NotifyPropertyChanged(ref _ProgValue, value, "ProgValue"); } }
		string _ProgStatus = ("--");
		[XmlIgnore]
		public string ProgStatus { get { return _ProgStatus; } set { if (_ProgStatus != value) NotifyPropertyChanged(ref _ProgStatus, value, "ProgStatus"); } }
		string _ProgMode = ("SVC");
		[XmlIgnore]
		public string ProgMode { get { return _ProgMode; } set { if (_ProgMode != value) NotifyPropertyChanged(ref _ProgMode, value, "ProgMode"); } }

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The helper calls PropertyChange(true), writes through the ref, raises PropertyChanged if
		/// anyone subscribed, then calls PropertyChange(false). If a handler throws, the closing
		/// call is skipped. Callers in this class ignore the return value.
		/// </summary>
		T NotifyPropertyChanged<T>(ref T setval, T newval, string info) {
			CommandStation.PropertyChange(true);
			setval = newval;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
			CommandStation.PropertyChange(false);
			return newval;
		}
	}
	/// <summary>
	/// Holds one saved setting plus two status strings that are excluded from serialization and
	/// start as "--".
	/// </summary>
	public class BBus : INotifyPropertyChanged {
		int _ShortCircuitDelay = 30;
		public int ShortCircuitDelay { get { return _ShortCircuitDelay; } set { if (_ShortCircuitDelay != value) NotifyPropertyChanged(ref _ShortCircuitDelay, value, "ShortCircuitDelay"); } }
		string _Present = ("--");
		[XmlIgnore]
		public string Present { get { return _Present; } set { if (_Present != value) NotifyPropertyChanged(ref _Present, value, "Present"); } }
		string _Shorted = ("--");
		[XmlIgnore]
		public string Shorted { get { return _Shorted; } set { if (_Shorted != value) NotifyPropertyChanged(ref _Shorted, value, "Shorted"); } }
		public event PropertyChangedEventHandler PropertyChanged;
		T NotifyPropertyChanged<T>(ref T setval, T newval, string info) {
			CommandStation.PropertyChange(true);
			setval = newval;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
			CommandStation.PropertyChange(false);
			return newval;
		}
	}

	/// <summary>
	/// Holds command-station settings together with the address-step and slot lists.
	/// </summary>
	public class CMD : INotifyPropertyChanged {
		/// <summary>
		/// The lists start out non-null, so code reading them gets an empty list rather than null.
		/// </summary>
		internal CMD() {
			AddressSteps = new List<AddressStep>();
			SavedSlots = new List<LocoSlot>();
			ActualSlots = new List<LocoSlot>();
		}
		/// <summary>
		/// XmlIgnore on the public field keeps XmlSerializer from writing this value twice, because
		/// the UseActualSlots property below is already serialized.
		/// </summary>
		[XmlIgnore]
		public bool _UseActualSlots = true;  // default
		public bool UseActualSlots {
			get { return _UseActualSlots; }
			set {
				if (_UseActualSlots != value) {
					// The first call stores the value and announces UseSavedSlots. The second call
					// stores the same value again and announces UseActualSlots, so PropertyChange
					// is bracketed twice for one change.
					NotifyPropertyChanged(ref _UseActualSlots, value, "UseSavedSlots");
					NotifyPropertyChanged(ref _UseActualSlots, value, "UseActualSlots");
				}
			}
		}
		/// <summary>
		/// UseSavedSlots is the inverse view of UseActualSlots and has no field of its own.
		/// </summary>
		[XmlIgnore]
		public bool UseSavedSlots {
			get { return !UseActualSlots; }
			set { UseActualSlots = !value; }
		}
		bool _SaveRestoreSlots = false;
		public bool SaveRestoreSlots { get { return _SaveRestoreSlots; } set { if (_SaveRestoreSlots != value) NotifyPropertyChanged(ref _SaveRestoreSlots, value, "SaveRestoreSlots"); } }
		bool _PowerOnAtStartup = false;
		public bool PowerOnAtStartup { get { return _PowerOnAtStartup; } set { if (_PowerOnAtStartup != value) NotifyPropertyChanged(ref _PowerOnAtStartup, value, "PowerOnAtStartup"); } }
		int _StartupDelay = 3000;
		public int StartupDelay { get { return _StartupDelay; } set { if (_StartupDelay != value) NotifyPropertyChanged(ref _StartupDelay, value, "StartupDelay"); } }
		List<AddressStep> _AddressSteps;
		/// <summary>
		/// The setter compares list references only, so adding or removing items in the existing
		/// list raises no PropertyChanged.
		/// </summary>
		[XmlArray]
		[XmlArrayItem(typeof(AddressStep))]
		public List<AddressStep> AddressSteps { get { return _AddressSteps; } set { if (_AddressSteps != value) NotifyPropertyChanged(ref _AddressSteps, value, "AddressSteps"); } }
		List<LocoSlot> _SavedSlots;
		[XmlArray]
		[XmlArrayItem(typeof(LocoSlot))]
		public List<LocoSlot> SavedSlots { get { return _SavedSlots; } set { if (_SavedSlots != value) NotifyPropertyChanged(ref _SavedSlots, value, "SavedSlots"); } }
		List<LocoSlot> _ActualSlots;
		[XmlArray]
		[XmlArrayItem(typeof(LocoSlot))]
		public List<LocoSlot> ActualSlots { get { return _ActualSlots; } set { if (_ActualSlots != value) NotifyPropertyChanged(ref _ActualSlots, value, "ActualSlots"); } }
		int _ButtonAction = 0;
		public int ButtonAction {
			get { return _ButtonAction; }
			set {
				if (_ButtonAction != value) {
					NotifyPropertyChanged(ref _ButtonAction, value, "ButtonAction");
				}
			}
		}

		/// <summary>
		/// ConfigChanged is a separate parameterless event that fires only when ConfigChange is
		/// called, never from the property setters.
		/// </summary>
		public delegate void ConfigChangedEventHandler();
		public event ConfigChangedEventHandler ConfigChanged;

		public void ConfigChange() {
			if (ConfigChanged != null)
				ConfigChanged();
		}
		public event PropertyChangedEventHandler PropertyChanged;
		T NotifyPropertyChanged<T>(ref T setval, T newval, string info) {
			CommandStation.PropertyChange(true);
			setval = newval;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
			CommandStation.PropertyChange(false);
			return newval;
		}
	}

	/// <summary>
	/// Holds five loco-address and IR-type pairs lettered A to E, and four turnout addresses
	/// lettered A to D, each with its default.
	/// </summary>
	public class Infrared : INotifyPropertyChanged {
		bool _Enabled = true;
		public bool Enabled { get { return _Enabled; } set { if (_Enabled != value) NotifyPropertyChanged(ref _Enabled, value, "Enabled"); } }
		int _LocoAddress_A = 3;
		public int LocoAddress_A { get { return _LocoAddress_A; } set { if (_LocoAddress_A != value) NotifyPropertyChanged(ref _LocoAddress_A, value, "LocoAddress_A"); } }
		int _LocoAddress_B = 4;
		public int LocoAddress_B { get { return _LocoAddress_B; } set { if (_LocoAddress_B != value) NotifyPropertyChanged(ref _LocoAddress_B, value, "LocoAddress_B"); } }
		int _LocoAddress_C = 5;
		public int LocoAddress_C { get { return _LocoAddress_C; } set { if (_LocoAddress_C != value) NotifyPropertyChanged(ref _LocoAddress_C, value, "LocoAddress_C"); } }
		int _LocoAddress_D = 6;
		public int LocoAddress_D { get { return _LocoAddress_D; } set { if (_LocoAddress_D != value) NotifyPropertyChanged(ref _LocoAddress_D, value, "LocoAddress_D"); } }
		int _LocoAddress_E = 24;
		public int LocoAddress_E { get { return _LocoAddress_E; } set { if (_LocoAddress_E != value) NotifyPropertyChanged(ref _LocoAddress_E, value, "LocoAddress_E"); } }
		int _IR_Type_A =0;
		public int IR_Type_A { get { return _IR_Type_A; } set { if (_IR_Type_A != value) NotifyPropertyChanged(ref _IR_Type_A, value, "IR_Type_A"); } }
		int _IR_Type_B =0;
		public int IR_Type_B { get { return _IR_Type_B; } set { if (_IR_Type_B != value) NotifyPropertyChanged(ref _IR_Type_B, value, "IR_Type_B"); } }
		int _IR_Type_C =0;
		public int IR_Type_C { get { return _IR_Type_C; } set { if (_IR_Type_C != value) NotifyPropertyChanged(ref _IR_Type_C, value, "IR_Type_C"); } }
		int _IR_Type_D =0;
		public int IR_Type_D { get { return _IR_Type_D; } set { if (_IR_Type_D != value) NotifyPropertyChanged(ref _IR_Type_D, value, "IR_Type_D"); } }
		int _IR_Type_E =1;
		public int IR_Type_E { get { return _IR_Type_E; } set { if (_IR_Type_E != value) NotifyPropertyChanged(ref _IR_Type_E, value, "IR_Type_E"); } }
		int _TurnoutAddress_A = 3;
		public int TurnoutAddress_A { get { return _TurnoutAddress_A; } set { if (_TurnoutAddress_A != value) NotifyPropertyChanged(ref _TurnoutAddress_A, value, "TurnoutAddress_A"); } }
		int _TurnoutAddress_B = 4;
		public int TurnoutAddress_B { get { return _TurnoutAddress_B; } set { if (_TurnoutAddress_B != value) NotifyPropertyChanged(ref _TurnoutAddress_B, value, "TurnoutAddress_B"); } }
		int _TurnoutAddress_C = 5;
		public int TurnoutAddress_C { get { return _TurnoutAddress_C; } set { if (_TurnoutAddress_C != value) NotifyPropertyChanged(ref _TurnoutAddress_C, value, "TurnoutAddress_C"); } }
		int _TurnoutAddress_D = 6;
		public int TurnoutAddress_D { get { return _TurnoutAddress_D; } set { if (_TurnoutAddress_D != value) NotifyPropertyChanged(ref _TurnoutAddress_D, value, "TurnoutAddress_D"); } }
		public event PropertyChangedEventHandler PropertyChanged;
		T NotifyPropertyChanged<T>(ref T setval, T newval, string info) {
			CommandStation.PropertyChange(true);
			setval = newval;
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(info));
			CommandStation.PropertyChange(false);
			return newval;
		}
	}
	/// <summary>
	/// Pairs an address with a speed-step label, which defaults to "Auto steps".
	/// </summary>
	public class AddressStep:IComparable {
		public AddressStep() {
			Address = 0;
			Steps = "Auto steps";
		}
		public int Address { get; set; }
		public string Steps { get; set; }
		
		/// <summary>
		/// Maps the exact Steps text to a code: "Auto steps" gives 0, "14 steps" gives 1, "28
		/// steps" gives 2, "128 steps" gives 3, and any other text gives 0. For example, "28 steps"
		/// converts to 2. A null AddressStep throws when converted.
		/// </summary>
		public static implicit operator int(AddressStep s) {
			return (s.Steps== "Auto steps" ? 0 : (s.Steps == "14 steps" ? 1 : (s.Steps == "28 steps" ? 2 : (s.Steps == "128 steps" ? 3 : 0))));
		}

		/// <summary>
		/// Orders by Address alone, so two steps with the same address compare equal whatever their
		/// Steps. A null argument returns 0, and a non-null object of another type leaves obj_as
		/// null, so reading its Address throws.
		/// </summary>
		public int CompareTo(object obj) {
			var obj_as = obj as AddressStep;
		   if (obj == null) return 0;
			else if (Address == obj_as.Address) return 0;
			else if (Address < obj_as.Address) return -1;
			else if (Address > obj_as.Address) return 1;
			else return 0;
		}

	}
	/// <summary>
	/// Holds the saved state of one loco slot. New instances are stationary, forward and with no
	/// consist.
	/// </summary>
	public class LocoSlot:IComparable {
		public LocoSlot() {
			Address = 0;
			Direction = Direction.Forward;
			Speed = 0;
			Consist = string.Empty;
			// Holds 29 function flags, indexed 0 to 28, all false at creation.
			Functions = new bool[29]; // all off
		}
		public int Address { get; set; }
		public Direction Direction { get; set; }
		public int Speed { get; set; }
		public string Consist { get; set; }
		/// <summary>
		/// These nullable values stay null unless assigned, because the constructor does not set
		/// them.
		/// </summary>
		public int? With { get; set; }
		public int? SlotNumber { get; set; }
		public int? SlotUsage { get; set; }
		public bool[] Functions { get; set; }
		/// <summary>
		/// Follows the same comparison rules as AddressStep: ordering by Address only, 0 for a null
		/// argument, and a throw for a non-null object of another type.
		/// </summary>
		public int CompareTo(object obj) {
			var obj_as = obj as LocoSlot;
		   if (obj == null) return 0;
			else if (Address == obj_as.Address) return 0;
			else if (Address < obj_as.Address) return -1;
			else if (Address > obj_as.Address) return 1;
			else return 0;
		}
	}


	#endregion
}
