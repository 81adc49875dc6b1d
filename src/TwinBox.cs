/*
 * Holds two switch positions and four locomotive addresses as integers with fixed defaults. Each
 * setter skips equal values and otherwise goes through one generic helper, which stores the value
 * and raises PropertyChanged. That helper wraps every effective change in
 * CommandStation.PropertyChange calls, with true before and false after.
 */
using System.ComponentModel;
using System.Net.Sockets;
using System.Xml.Serialization;

namespace SolriRo
{
    public class TwinBox : INotifyPropertyChanged
    {
        #region Properties
        public int Switch_1
        {
            get { return _Switch_1; }
            // Equal values are skipped here, so assigning the current value neither calls the
            // command station nor raises the event.
            set { if (_Switch_1 != value) NotifyPropertyChanged(ref _Switch_1, value, "Switch_1"); }
        }
        public int Switch_2
        {
            get { return _Switch_2; }
            set { if (_Switch_2 != value) NotifyPropertyChanged(ref _Switch_2, value, "Switch_2"); }
        }
        public int LocoAddress_A
        {
            get { return _LocoAddress_A; }
            set { if (_LocoAddress_A != value) NotifyPropertyChanged(ref _LocoAddress_A, value, "LocoAddress_A"); }
        }
        public int LocoAddress_B
        {
            get { return _LocoAddress_B; }
            set { if (_LocoAddress_B != value) NotifyPropertyChanged(ref _LocoAddress_B, value, "LocoAddress_B"); }
        }
        public int LocoAddress_C
        {
            get { return _LocoAddress_C; }
            set { if (_LocoAddress_C != value) NotifyPropertyChanged(ref _LocoAddress_C, value, "LocoAddress_C"); }
        }
        public int LocoAddress_D
        {
            get { return _LocoAddress_D; }
            set { if (_LocoAddress_D != value) NotifyPropertyChanged(ref _LocoAddress_D, value, "LocoAddress_D"); }
        }
        # endregion

        #region constructors
        public TwinBox()
        {

        }
        #endregion
        # region events&eventhandlers
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Writes newval through the ref into the caller's backing field and returns it; info is
        /// the name listeners receive.
        /// </summary>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
        {
            CommandStation.PropertyChange(true);
            setval = newval;
            // The null check lets changes go through when no listener is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
        # endregion
        #region privateProperties
        /// <summary>
        /// Switches start at 0 and 1 and locomotive addresses at 3 through 6 until a setter changes
        /// them.
        /// </summary>
        int _Switch_1 = 0;
        int _Switch_2 = 1;
        int _LocoAddress_A = 3;     
        int _LocoAddress_B = 4;     
        int _LocoAddress_C = 5;     
        int _LocoAddress_D = 6;     
        #endregion
    }
}
