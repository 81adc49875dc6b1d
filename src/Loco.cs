/*
 * Holds one locomotive's observable state for data binding. Each setter compares the new value
 * with its backing field and, only when they differ, routes the write through
 * NotifyPropertyChanged. That helper calls CommandStation.PropertyChange(true), stores the value,
 * raises PropertyChanged with the property's name, and then calls
 * CommandStation.PropertyChange(false). Assigning an equal value therefore raises no event and
 * makes neither PropertyChange call.
 */
using System.ComponentModel;

namespace SolriRo
{
    public class Loco : INotifyPropertyChanged
    {
        private int _Address = 0;
        private Direction _Direction = Direction.Forward;
        private int _Speed = 0;
        private int _Steps = 3;
        private int _Format = 4;
        /// <summary>
        /// Sixty-four function flags, all false at first. Changing an element in place does not go
        /// through the Functions setter, so it raises no event.
        /// </summary>
        private bool[] _Functions = new bool[64];
        private bool _HasFunctions = true;
        private string _ConsistMode = string.Empty;
        private int _ConsistedWith = 0;

        public int Address
        {
            get {
                return _Address;
            }
            set
            {
                if (_Address != value)
                    this.NotifyPropertyChanged<int>(ref _Address, value, "Address");
            }
        }

        public Direction Direction {
            get{
                return _Direction;
            }
            set
            {
                if (_Direction != value)
                    this.NotifyPropertyChanged<Direction>(ref _Direction, value, "Direction");
            }
        }

        public int Speed {
            get{
                return _Speed;
            }
            set
            {
                if (_Speed != value)
                    this.NotifyPropertyChanged<int>(ref _Speed, value, "Speed");
            }
        }

        public int Steps
        {
            get
            {
                return _Steps;
            }
            set
            {
                if (_Steps != value)
                    this.NotifyPropertyChanged<int>(ref _Steps, value, "Steps");
            }
        }

        public int Format
        {
            get
            {
                return _Format;
            }
            set
            {
                if (_Format != value)
                    this.NotifyPropertyChanged<int>(ref _Format, value, "Format");
            }
        }

        public bool[] Functions
        {
            get{
                return _Functions;
            }
            set
            {
                // This compares array references, not contents. Assigning a new array fires the
                // event even if its flags match, and reassigning the same instance after editing
                // it fires nothing.
                if (_Functions != value)
                    this.NotifyPropertyChanged<bool[]>(ref _Functions, value, "Functions");
            }
        }

        public bool HasFunctions {
            get { 
                return _HasFunctions;
            }
            set {
                if (_HasFunctions != value)
                    this.NotifyPropertyChanged<bool>(ref _HasFunctions, value, "HasFunctions");
            }
        }

        public string ConsistMode {
            get { 
                return _ConsistMode;
            }
            set {
                // String inequality compares text, so a different string instance with the same
                // characters counts as no change.
                if (_ConsistMode != value)
                    this.NotifyPropertyChanged<string>(ref _ConsistMode, value, "ConsistMode");
            }
        }

        public int ConsistedWith {
            get { 
                return _ConsistedWith;
            }
            set {
                if(_ConsistedWith != value)
                    this.NotifyPropertyChanged<int>(ref _ConsistedWith, value, "ConsistedWith");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Shared by every setter. The field is written and listeners are notified between the true
        /// and false calls to CommandStation.PropertyChange. With no subscribers, the field is
        /// still updated and both calls still happen. If a handler throws, the closing false call
        /// is not reached.
        /// </summary>
        private T NotifyPropertyChanged<T>(ref T setval, T newval, string info)
        {
            CommandStation.PropertyChange(true);
            setval = newval;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            CommandStation.PropertyChange(false);
            return newval;
        }
    }
}
