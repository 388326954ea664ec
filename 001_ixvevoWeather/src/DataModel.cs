/*
 * Tracks whether a model's data is invalid, being fetched or active, and tells bindings and
 * listeners when that state moves on.
 */
using System.ComponentModel;
using System.Windows.Threading;

namespace ixvevo.Weather
{
    public enum ModelState
    {
        Invalid,
        Fectching,
        Active
    }

    /// <summary>
    /// A model owned by the dispatcher of the thread that built it, which reports its changes.
    /// </summary>
    public class DataModel : DispatcherObject, INotifyPropertyChanged
    {
        private ModelState _state = ModelState.Invalid;

        public ModelState State
        {
            get
            {
                return _state;
            }
            set
            {
                // Setting the state it already has raises no event.
                if (_state != value)
                {
                    _state = value;
                    SendPropertyChanged("State");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void SendPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed elsewhere between the check and the call from
            // making the call fail.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (null != handler)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
