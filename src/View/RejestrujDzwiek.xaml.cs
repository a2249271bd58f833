/*
 * Records audio clips through RejestrujDzwiejViewModel, lists them in lbNagrania, and plays a clip
 * when its button is tapped. In OnNavigatedFrom, three flags decide whether the clip list is
 * published to App.ListaNagran. Leaving through the OK menu item or an accepted back prompt saves
 * the list. Leaving by any other route, such as deactivation, also publishes it, so App can write
 * it to storage. After reactivation, OnNavigatedTo rebinds the list to the clips that App
 * restored.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Notatki.ViewModel;
using Notatki.Model;

namespace Notatki.View
{
    public partial class RejestrujDzwiek : PhoneApplicationPage
    {
        /// <summary>
        /// True between the record tap and the stop tap; it also tells OnNavigatedFrom that a
        /// recording must be stopped.
        /// </summary>
        private bool nagrywa = false;
        private bool _zapisac = false;
        /// <summary>
        /// Starts true and is cleared only by the back key or OK, so any other way of leaving still
        /// publishes the list.
        /// </summary>
        private bool _deaktywacja = true;

        RejestrujDzwiejViewModel _rejestrator = new RejestrujDzwiejViewModel();
        public RejestrujDzwiek()
        {
            InitializeComponent();
            this.DataContext = _rejestrator;
        }

        //Event handler dla klikniecia ma przycisk odtwarzania
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            Button s = sender as Button;
            // Each play button carries its clip in Tag, and selecting that clip highlights the row
            // being played.
            NagranieInfo n = s.Tag as NagranieInfo;
            lbNagrania.SelectedItem = n;
            _rejestrator.OdtwarzajNagranie(n);
        }

        //Event handler dla klikniecia ma przycisk nagrywania
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            if (!nagrywa)
            {   
                tbNagrajZatrzymaj.Foreground = new SolidColorBrush(Colors.Red);
                tbNagrajZatrzymaj.Text = "Zatrzymaj nagrywanie";
                nagrywa = true;
                _rejestrator.Nagraj();
            }
            else
            {
                
                _rejestrator.Stop();
                nagrywa = false;
                tbNagrajZatrzymaj.Foreground = new SolidColorBrush(Colors.White);
                tbNagrajZatrzymaj.Text = "Nagrywaj";
                // Rebound after stopping so the newly recorded clip appears in the list.
                lbNagrania.ItemsSource = null;
                lbNagrania.ItemsSource = _rejestrator.ListaNagran;
            }

           
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Deaktywacja is raised only when App has restored clips from storage; clearing it
            // keeps the current binding on later arrivals.
            if (App.Deaktywacja)
            {
                lbNagrania.ItemsSource = null;
                lbNagrania.ItemsSource = App.ListaNagran;
                App.Deaktywacja = false;
            }          
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (nagrywa)
            {
                // A running recording is stopped before the list is published.
                _rejestrator.Stop();
            }
            if (_zapisac)
            {
                App.ListaNagran = _rejestrator.ListaNagran;
            }
            if (_deaktywacja)
            {
                App.ListaNagran = _rejestrator.ListaNagran;
            }

        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // The answer only decides whether to save. e.Cancel is not set, so the page is left
            // either way.
            if (MessageBox.Show("Zapisać nagrania?", "Otrzerzenie",
                                        MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                _zapisac = true;
            }
            else
            {
                _zapisac = false;
            }
            _deaktywacja = false;
        }

        private void miOK_Click(object sender, EventArgs e)
        {
            // Saves and clears the deactivation flag before going back, leaving the same state as
            // an OK answer to the back prompt.
            _zapisac = true;
            _deaktywacja = false;
            NavigationService.GoBack();
        }


    }
}
