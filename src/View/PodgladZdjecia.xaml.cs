using System;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace Notatki.View
{
    /// <summary>
    /// Shows the photo tapped in Podglad, handed over in App.ImageSource, on the whole screen.
    /// </summary>
    public partial class PodgladZdjecia : PhoneApplicationPage
    {
        public PodgladZdjecia()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            imgZdjecie.Source = App.ImageSource;
        }
    }
}
