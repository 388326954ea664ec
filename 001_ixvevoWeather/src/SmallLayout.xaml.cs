/*
 * WPF user control whose constructor builds its XAML-declared content through InitializeComponent.
 */
namespace ixvevo.Weather {

    public partial class SmallLayout : System.Windows.Controls.UserControl {

        public SmallLayout() {
            InitializeComponent();
        }
    }
}
