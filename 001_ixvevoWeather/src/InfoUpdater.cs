/*
 * Raises UpdateData every ten minutes from a dispatcher timer started in the constructor, or at
 * once through UpdateNow. A dispatcher timer ticks on the dispatcher of the thread that creates
 * it, so timer-driven handlers run on that thread.
 */
using System;
using System.Windows.Threading;

namespace ixvevo.Weather
{
    public delegate void UpdateDataDelegate(object sender, EventArgs e);

    public class InfoUpdater
    {
        #region Public Interface

        public InfoUpdater()
        {
            _myTimer = new DispatcherTimer();
            _myTimer.Interval = TimeSpan.FromMinutes(10);
            _myTimer.Tick += new EventHandler(Timer_Tick);
            _myTimer.IsEnabled = true;
        }

        public TimeSpan TimerInterval
        {
            get
            {
                return _myTimer.Interval;
            }

            set
            {
                // Disabling and re-enabling restarts the countdown, so the next tick comes one
                // full new interval after the change.
                _myTimer.IsEnabled = false;
                _myTimer.Interval = value;
                _myTimer.IsEnabled = true;
            }
        }

        public event UpdateDataDelegate UpdateData;

        public void UpdateNow()
        {
            RaiseUpdateEvent();
        }

        #endregion

        #region Private Methods

        private void Timer_Tick(object sender, EventArgs e)
        {
            RaiseUpdateEvent();
        }

        private void RaiseUpdateEvent()
        {
            // The local copy keeps the null check and the call on one delegate list, even if a
            // handler unsubscribes between them.
            UpdateDataDelegate handler = this.UpdateData;
            if (null != handler)
                handler(this, new EventArgs());
        }

        #endregion

        #region Data Members

        private DispatcherTimer _myTimer;

        #endregion
    }
}
