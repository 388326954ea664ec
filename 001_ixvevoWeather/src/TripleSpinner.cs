namespace ixvevo.Weather
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public partial class TripleSpinner : UserControl
    {
        /// <summary>
        /// Set only after Begin runs, so StopAnimation stops only a started storyboard and clears
        /// it afterwards.
        /// </summary>
        private bool _wasStarted;

        public TripleSpinner()
        {
            this._wasStarted = false;
            this.InitializeComponent();
        }

        public void StartAnimation()
        {
            // If the OnLoaded resource is missing or not a Storyboard, nothing starts and the flag
            // stays false.
            Storyboard storyboard = this.mainGrid.Resources["OnLoaded"] as Storyboard;
            if (storyboard != null)
            {
                // Passing true makes the storyboard controllable, which the later Stop on mainGrid
                // relies on.
                storyboard.Begin(this.mainGrid, true);
                this._wasStarted = true;
            }
        }

        public void StopAnimation()
        {
            Storyboard storyboard = this.mainGrid.Resources["OnLoaded"] as Storyboard;
            if ((storyboard != null) && this._wasStarted)
            {
                storyboard.Stop(this.mainGrid);
                this._wasStarted = false;
            }
        }
    }
}
