/*
 * Shows one note: its date, its photos in ImageList and its recordings in lbNagrania. It has
 * controls to step through, open and delete photos, play and delete recordings, and edit or delete
 * the note. The note arrives through App.Notatka, which OnNavigatedTo moves into the
 * PodgladViewModel and then clears. The edit and photo-open actions pass data onward through
 * App.Notatka and App.ImageSource in the same way. After each change to the view model the list
 * controls are rebound, and the Loaded handler picks one of two icon sets by testing whether the
 * theme background is black.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Notatki.ViewModel;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Windows.Media.Imaging;
using Notatki.Model;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Notatki.View
{
    public partial class Podglad : PhoneApplicationPage
    {
        /// <summary>
        /// Kept for the page's whole life, so arriving with App.Notatka null keeps the note already
        /// shown.
        /// </summary>
        PodgladViewModel _podglad = new PodgladViewModel();
        public Podglad()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            if (App.Notatka != null)
            {
                _podglad.Notatka = App.Notatka;
            }
            // Cleared so that a later arrival without a new handoff does not reload the same
            // value.
            App.Notatka = null;
            
            // Wypelnij runs before Nagrania is bound, the same order the recording delete handler
            // uses when it rebuilds the list.
            _podglad.Wypelnij();
            // Sections are only made visible here. The recordings section is hidden again by the
            // delete handler once its list is empty, and the photo section is never hidden.
            if (_podglad.Notatka.NagraniaAudio.Count > 0)
            {
                lbNagrania.ItemsSource = _podglad.Nagrania;
                cvNagrania.Visibility = System.Windows.Visibility.Visible;

            }
            
            this.DataContext = _podglad;
            if (_podglad.Notatka.ZdjeciaZApadatu.Count > 0)
            {
                gridZdjecia.Visibility = System.Windows.Visibility.Visible;
            }
            // Slashes in the date text become dashes, so a date written with slashes is shown with
            // dashes instead.
            tbData.Text =  _podglad.Notatka.DataUtworzenia.ToString().Replace('/','-');
            
        }

        



        private void Left(object sender , MouseButtonEventArgs e)
        {
            // Stops at the first photo, so the index never goes below zero.
            if (ImageList.SelectedItemIndex > 0)
            {
                ImageList.SelectedItemIndex -= 1;
            }
        }

        private void Right(object sender , MouseButtonEventArgs e)
        {
            // Stops at the last photo, whose index is Items.Count - 1; with three photos the index
            // stays at 2.
            if (ImageList.SelectedItemIndex < ImageList.Items.Count - 1)
            {
                ImageList.SelectedItemIndex += 1;
            }
        }

        private void Usun(object sender, MouseButtonEventArgs e)
        {
            _podglad.UsunZdjecie(ImageList.SelectedItem as System.Windows.Media.ImageSource);
            // Rebound like the recordings list, so the removed photo leaves the screen.
            ImageList.ItemsSource = null;
            ImageList.ItemsSource = _podglad.Zdjecia;
        }

        private void ImageList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Hands the tapped photo to the full-screen page through the static slot; the value is
            // null when nothing is selected.
            App.ImageSource =ImageList.SelectedItem as System.Windows.Media.ImageSource;
            this.NavigationService.Navigate(new Uri("/View/PodgladZdjecia.xaml", UriKind.RelativeOrAbsolute));

        }

        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Plays only the first selected recording; with no selection nothing happens.
            if (lbNagrania.SelectedItems.Count > 0)
            {
                _podglad.Graj(lbNagrania.SelectedItems[0] as NagranieInfo);
            }
                      
        }

        private void btnUsun_Click(object sender, EventArgs e)
        {
            // A separate MainPageViewModel is created only to run its delete on this note, and
            // then the page returns to the previous one.
            MainPageViewModel _mainPage = new MainPageViewModel();
            _mainPage.AktualnieWybranaNotatka = _podglad.Notatka;
            _mainPage.UsunNotatke();
            NavigationService.GoBack();
        }

        //usuwanie nagrania
        private void Image_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (lbNagrania.SelectedItems.Count > 0)
            {
                _podglad.UsunNagranie(lbNagrania.SelectedItems[0] as NagranieInfo);
                // ItemsSource is set to null before it is reassigned, so the ListBox reloads even
                // if Nagrania is the same collection object.
                lbNagrania.ItemsSource = null;
                _podglad.Wypelnij();
                lbNagrania.ItemsSource = _podglad.Nagrania;
                // Collapses the section once the last recording is gone.
                if (lbNagrania.Items.Count == 0)
                {
                    cvNagrania.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        private void btnEdytuj_Click(object sender, EventArgs e)
        {
            // Passes the note on to the edit page through the same static slot this page reads on
            // arrival.
            App.Notatka = _podglad.Notatka;
            NavigationService.Navigate(new Uri("/View/DodajNotatke.xaml",UriKind.RelativeOrAbsolute));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            SolidColorBrush kolor = Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;
            Color czarny = Color.FromArgb(255, 0, 0, 0);
            // This is an exact match against opaque black. Any other background colour selects the
            // second icon set.
            if (kolor.Color == czarny)
            {
                Uri uri = new Uri("/Notatki;component/Images/play.png", UriKind.Relative);
                ImageSource source = new BitmapImage(uri);
                imgPlay.Source = source;

                uri= new Uri("/Notatki;component/Images/usun.png" ,UriKind.Relative);
                source = new BitmapImage(uri);
                imgUsunNagranie.Source = source;
                // One delete icon serves both the recording and the photo delete buttons.
                imgUsunZdjecie.Source = source;

                uri = new Uri("/Notatki;component/Images/tyl.png", UriKind.Relative);
                source = new BitmapImage(uri);
                imgTyl.Source = source;

                uri = new Uri("/Notatki;component/Images/przud.png", UriKind.Relative);
                source = new BitmapImage(uri);
                imgPrzud.Source = source;

            }
            else
            {
                Uri uri = new Uri("/Notatki;component/Images/appbar.transport.play.rest.png", UriKind.Relative);
                ImageSource source = new BitmapImage(uri);
                imgPlay.Source = source;

                uri= new Uri("/Notatki;component/Images/appbar.delete.rest.png" ,UriKind.Relative);
                source = new BitmapImage(uri);
                imgUsunNagranie.Source = source;
                imgUsunZdjecie.Source = source;

                uri = new Uri("/Notatki;component/Images/tyl.czarne.png", UriKind.Relative);
                source = new BitmapImage(uri);
                imgTyl.Source = source;

                uri = new Uri("/Notatki;component/Images/przud.czarne.png", UriKind.Relative);
                source = new BitmapImage(uri);
                imgPrzud.Source = source;
            
            
            }
        }
       
 
    }
}
