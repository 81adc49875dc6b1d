/*
 * Holds the configuration of the feedback inputs and the S16 contact area, and answers whether a
 * zero-based contact number belongs to the passive contact area. S16 owns 128 S16_Input records,
 * each with an address, on and off delays, an invert flag and a SendWhat mode. Every setter stores
 * a value only when it differs, then raises PropertyChanged inside a
 * CommandStation.PropertyChange(true)/(false) bracket. ContainsContact and ContactIsInternal read
 * the S88 area from CommandStation.Instance.ext88, so that object must exist before they are
 * called. Changing S16FirstContact also asks the command station to rebuild its feedback
 * configuration.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace SolriRo
{
    #region schema
    /// <summary>
    /// Under XmlSerializer each record is named by the type name input rather than by the class
    /// name.
    /// </summary>
    [XmlType(TypeName="input")]
    public class S16_Input: System.ComponentModel.INotifyPropertyChanged
    {
        int _Address;

        int _OffDelay;

        int _OnDelay;
        
        bool _Invert;

        /// <summary>
        /// Only inputs whose SendWhat is 1 are matched by ContainsContact and ContactIsInternal;
        /// the S16 constructor sets it to 1 for every input.
        /// </summary>
        int _SendWhat;

        #region schema
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create records while
        /// reading.
        /// </summary>
        public S16_Input()
        {
        }
        #endregion schema

        public int Address
        {
            get
            {
                return _Address;
            }
            set
            {
                // The equality check keeps a repeated assignment of the same value from raising
                // PropertyChanged or opening the command station bracket.
                if (_Address != value)
                    NotifyPropertyChanged(ref _Address, value, "Address");
            }
        }

        public int OffDelay
        {
            get
            {
                return _OffDelay;
            }
            set
            {
                if (_OffDelay != value)
                    NotifyPropertyChanged(ref _OffDelay, value, "OffDelay");
            }
        }

        public int OnDelay
        {
            get
            {
                return _OnDelay;
            }
            set
            {
                if (_OnDelay != value)
                    NotifyPropertyChanged(ref _OnDelay, value, "OnDelay");
            }
        }

        public bool Invert
        {
            get
            {
                return _Invert;
            }
            set
            {
                if (_Invert != value)
                    NotifyPropertyChanged(ref _Invert, value, "Invert");
            }
        }

        public int SendWhat
        {
            get
            {
                return _SendWhat;
            }
            set
            {
                if (_SendWhat != value)
                    NotifyPropertyChanged(ref _SendWhat, value, "SendWhat");
            }
        }

        // This is required for PropertyGrid event handling, demands INotifyPropertyChanged implementation in object
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper function for generic pop_up of property changed event
        /// </summary>
        /// <param name="info">Name of value to notify</param>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, String info)
        {
            // no updates whie parsing the protocol
            CommandStation.PropertyChange(true);
            // The field is written before the event, so handlers that read the property see the
            // new value, and the bracket closes only after they have run.
            setval = newval;            
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
    }
    #endregion schema

    public class S16: System.ComponentModel.INotifyPropertyChanged
    {
        // feedback input configurations
        S16_Input[] _Inputs;

        bool _S16ReportAfterPowerOn;

        int _S16ReportDelay = 500;

        int _S16StartDelay = 500;

        int _S16FirstContact;

        /// <summary>
        /// ContainsContact adds this offset to S16FirstContact - 1 to get the lowest contact number
        /// counted as external.
        /// </summary>
        public const int CNF_CONTACTS = 96; // number of contacts in a real S16 module, there are two in a POF6 (Polarity on/off)

        internal S16()
        {
            // Assigning through the property rather than the field runs NotifyPropertyChanged
            // once. Each initializer below also goes through the S16_Input setters, because the
            // defaults differ from zero. Input i gets address i + 1, so input 0 reports address 1,
            // and Invert stays false.
            Inputs = new S16_Input[128];
            for (int i = 0; i != 128; i++)
            {
                Inputs[i] = new S16_Input()
                {
                    Address = i + 1,
                    OnDelay = 10,
                    OffDelay = 50,
                    SendWhat = 1,
                };
            }
        }

        #region schema

        public S16_Input[] Inputs
        {
            get
            {
                return _Inputs;
            }
            set
            {
                // The comparison is by reference: replacing the array with a new one notifies,
                // while editing elements of the current array does not.
                if (_Inputs != value)
                    NotifyPropertyChanged(ref _Inputs, value, "Inputs");
            }
        }

        public bool S16ReportAfterPowerOn
        {
            get
            {
                return _S16ReportAfterPowerOn;
            }
            set
            {
                if (_S16ReportAfterPowerOn != value)
                    NotifyPropertyChanged(ref _S16ReportAfterPowerOn, value, "S16ReportAfterPowerOn");
            }
        }

        public int S16ReportDelay
        {
            get
            {
                return _S16ReportDelay;
            }
            set
            {
                if (_S16ReportDelay != value)
                    NotifyPropertyChanged(ref _S16ReportDelay, value, "S16ReportDelay");
            }
        }

        public int S16StartDelay
        {
            get
            {
                return _S16StartDelay;
            }
            set
            {
                if (_S16StartDelay != value)
                    NotifyPropertyChanged(ref _S16StartDelay, value, "S16StartDelay");
            }
        }

        public int S16FirstContact
        {
            get
            {
                return _S16FirstContact;
            }
            set
            {
                if (_S16FirstContact != value)
                {
                    NotifyPropertyChanged(ref _S16FirstContact, value, "S16FirstContact");
                    // Runs only when the value really changed, after the PropertyChanged handlers
                    // have seen it.
                    CommandStation.Instance.FeedbackConfig(); // both s16 and s88 passive contact areas have changed
                }
            }
        }
        #endregion schema

        /// <summary>
        /// passive contacts from S16 modules and S88 have a configured area
        /// check if a given contact is in this area and therefore feedback is from a passive contact
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool ContainsContact(int contact)
        {
            // Input addresses are one-based while contact is zero-based, hence Address - 1 in the
            // checks below.
            int s88FirstContact = CommandStation.Instance.ext88.S88FirstContact; // internal contact boards are subtracted from the passive area!
            // internal contacts?
            for (int i = 0; i != s88FirstContact + CommandStation.Instance.ext88.S88ContactCount && i < Inputs.Length; i++)
            {
                // The loop covers indexes below S88FirstContact + S88ContactCount, capped at the
                // length of Inputs. A match needs SendWhat 1 and an address of contact + 1; for
                // example contact 4 matches an input with Address 5.
                if(i < Inputs.Length && Inputs[i].SendWhat == 1 && Inputs[i].Address - 1 == contact)
                {
                    return true;
                }
            }
            // external contact sensors (real S16)
            if (contact >= S16FirstContact - 1 + CNF_CONTACTS && contact >= S16FirstContact + s88FirstContact - 1 && contact < S16FirstContact + s88FirstContact - 1 + CommandStation.Instance.ext88.S88ContactCount)
            {
                // Worked example for the range test above: with S16FirstContact 1, S88FirstContact
                // 0 and S88ContactCount 200, the bounds are contact >= 96, contact >= 0 and
                // contact < 200, so contacts 96 to 199 count as passive.
                return true;
            }
            return false;
        }

        /// <summary>
        /// S16 contact is a real device or internal
        /// </summary>
        /// <param name="contact"></param>
        /// <returns></returns>
        public bool ContactIsInternal(int contact)
        {
            // Only indexes below S88FirstContact are scanned, so with S88FirstContact 0 no input
            // is checked and the result is false. Indexes past the end of Inputs are skipped by
            // the bound test inside the loop.
            for (int i = 0; i != CommandStation.Instance.ext88.S88FirstContact; i++)
            {
                if(i < Inputs.Length && Inputs[i].SendWhat == 1 && Inputs[i].Address - 1 == contact)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Raised by InputsChange with no arguments; when no handler is attached the call does
        /// nothing.
        /// </summary>
        public delegate void InputsChangedEventHandler();
        public event InputsChangedEventHandler InputsChanged;
        public void InputsChange()
        {
            if (InputsChanged != null)
                InputsChanged();
        }

        /// <summary>
        /// SaveInputs only raises InputsSave; any saving is done by the attached handlers.
        /// </summary>
        public delegate void InputsSaveEventHandler();
        public event InputsSaveEventHandler InputsSave;
        public void SaveInputs()
        {
            if (InputsSave != null)
                InputsSave();
        }

        /// <summary>
        /// Uses the same notification helper as S16_Input, so module property changes are bracketed
        /// by CommandStation.PropertyChange in the same way.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Helper function for generic pop_up of property changed event
        /// </summary>
        /// <param name="info">Name of value to notify</param>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, String info)
        {
            // no updates whie parsing the protocol
            CommandStation.PropertyChange(true);
            setval = newval;            
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
    }
}
