using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Notatki.ViewModel;
using Notatki.Model;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Phone.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;      

namespace Notatki.View
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Konstruktor
        private MainPageViewModel _mainPage = new MainPageViewModel();                 
        // Subscribed in the constructor, so a photo taken while the app was suspended still
        // reaches kamera_Completed when the page is created again.
        private CameraCaptureTask camera = new CameraCaptureTask();
        public MainPage()
        {
            InitializeComponent();                        
            camera.Completed += new EventHandler<PhotoResult>(kamera_Completed);
        }

        /// <summary>
        /// Funkcja, która wywołuje funkcjonalność wyszukiwania notatek po słowie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Szukaj(object sender, EventArgs e)
        {
            // Tapping the search button while the search panel is open closes it in the same way
            // as the cancel image, clearing the text and restoring the full list.
            if (SpSzukaj.Visibility == System.Windows.Visibility.Collapsed)
            {
                SpSzukaj.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                if (SpSzukaj.Visibility == System.Windows.Visibility.Visible)
                {
                    Image_MouseLeftButtonUp(null, null);
                }
            }
        }

        /// <summary>
        /// Funkcja, która wyłącza funkcjonalność szukania
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Image_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SpSzukaj.Visibility = System.Windows.Visibility.Collapsed;
            tbSzukane.Text = string.Empty;
            // ItemsSource is cleared first so the list rebinds even when the same collection
            // instance is assigned again, since setting an identical reference would not refresh
            // the items.
            lbPodgladNotatek.ItemsSource = null;
            lbPodgladNotatek.ItemsSource = _mainPage.ListaNotatek;
        }

        /// <summary>
        /// Funkcja, która przekierowywuje na stronę z dodawaniem notatki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Dodaj(object sender, EventArgs e)
        {
            // A new note is started, so a note selected or edited earlier is not opened for
            // editing.
            App.Notatka = null;
            NavigationService.Navigate(new Uri("/View/DodajNotatke.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Funkcja, która przekierowywuje na stronę z ustawieniami
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ApplicationBarIconButton_Ustawienia(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/Ustawienia.xaml", UriKind.RelativeOrAbsolute));
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Settings are checked on every load, before the page shows anything that depends on
            // them.
            _mainPage.SprawdzUstawienia();
            // The cancel icon is chosen by theme: a pure black background (ARGB 255,0,0,0) means
            // the dark theme, so the other icon variant is used; any other background colour gets
            // the default cancel icon.
            SolidColorBrush kolor = Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;
            Color czarny = Color.FromArgb(255, 0, 0, 0);
            if (kolor.Color == czarny)
            {
                Uri zrodlo = new Uri("/Notatki;component/Images/anuluj.png", UriKind.Relative);
                ImageSource obrazek = new BitmapImage(zrodlo);
                imgSzukaj.Source = obrazek;
            }
            else
            {
                Uri zrodlo = new Uri("/Notatki;component/Images/appbar.cancel.rest.png", UriKind.Relative);
                ImageSource obrazek = new BitmapImage(zrodlo);
                imgSzukaj.Source = obrazek;
            }
        }

        /// <summary>
        /// Funkcja, która przekierowywuje na stronę z ustawienia
        /// </summary>
        public void MojeUstawienia()
        {
            NavigationService.Navigate(new Uri("/View/Ustawienia.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Funkcja wykonywana przed załadowaniem strony
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {            
            // Items.Clear is only allowed once ItemsSource is null, so the order of these two
            // lines matters.
            lbPodgladNotatek.ItemsSource = null;
            lbPodgladNotatek.Items.Clear();

            // Notes are reloaded from storage on every return to this page, so changes made on
            // other pages appear here.
            _mainPage.WczytajNotatki();
            lbPodgladNotatek.ItemsSource = _mainPage.ListaNotatek;
            // The full list is shown, so the tag filter's panel is hidden.
            spFiltrowaniePoTagu.Visibility = System.Windows.Visibility.Collapsed;
            // The tag list is rebound only when tags exist; with no tags the previous tag source
            // stays in place.
            if (_mainPage.ListaTagow.Count > 0)
            {
                lbTag.ItemsSource = null;
                lbTag.Items.Clear();
                lbTag.ItemsSource = _mainPage.ListaTagow;
            }
            // A photo or recording left in App by another page is attached to the selected note
            // once and then cleared, so returning again does not attach it a second time.
            if (App.Obrazek != null)
            {
                _mainPage.AktualizujNotatke(App.Obrazek);
                App.Obrazek = null;
            }
            if (App.ListaNagran != null)
            {
                _mainPage.AktualizujNotatke(App.ListaNagran);
                App.ListaNagran = null;
            }
            this.DataContext = _mainPage;
        }      

        /// <summary>
        /// Funkcja wyświetla context menu, przechodzi na odpowiednią stronę oraz zaznacza obiekt
        /// na, którym kliknięto
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GestureListener_Hold(object sender, Microsoft.Phone.Controls.GestureEventArgs e)
        {
            // The panel's Tag is bound to its Notatka, so a hold selects that note and makes it
            // the target of the context menu actions that follow.
            if (sender is StackPanel)
            {
                StackPanel Panel = sender as StackPanel;
                Notatka notatka = Panel.Tag as Notatka;
                lbPodgladNotatek.SelectedItem = notatka;
                _mainPage.AktualnieWybranaNotatka = notatka;
            }
        }

        /// <summary>
        /// Funkcja, która usuwa aktualnie zaznaczoną notatkę
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miUsun_Click(object sender, RoutedEventArgs e)
        {
            _mainPage.UsunNotatke();
            // The shared App.Notatka is cleared so no other page keeps working with the deleted
            // note.
            App.Notatka = null;
            lbPodgladNotatek.ItemsSource = null;
            lbPodgladNotatek.ItemsSource = _mainPage.ListaNotatek;
        }

        /// <summary>
        /// Funkcja, która przekierowywuje na stronę z podglądem aktualnie zaznaczonej notatki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miPodglad_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/Podglad.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Funkcja, która obsługuje zdarzenie wybrania taga w Listboxie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbTag_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when filtering is switched off, and that change raises this
            // handler too, so the check keeps it from filtering on nothing.
            if (lbTag.SelectedIndex >= 0)
            {
                tbFilterTag.Text = "Filtrowanie notatek po tagu: " + lbTag.SelectedItems[0].ToString();
                // The first selected tag's text is the filter key.
                _mainPage.WyszukajNotatekPoTagu(lbTag.SelectedItems[0].ToString());
                lbPodgladNotatek.ItemsSource = null;
                lbPodgladNotatek.ItemsSource = _mainPage.ListaNotatekPoTagu;
                spFiltrowaniePoTagu.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// Funkcja, która wyłącza filtrowanie notatek według tagu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the selection first hides the filter panel without refiltering, then
            // OnNavigatedTo(null) reloads the full note and tag lists; the argument is not used
            // there.
            lbTag.SelectedIndex = -1;
            spFiltrowaniePoTagu.Visibility = System.Windows.Visibility.Collapsed;
            OnNavigatedTo(null);
        }

        /// <summary>
        /// Funkcja, która odpowiada za zdarzenie pojawienia się zmiany w textbox.
        /// Wyszukuje ono notatek na podstawie porównania wprowadzonego tekstu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbSzukane_TextChanged(object sender, TextChangedEventArgs e)
        {
            // This runs on every keystroke, including when the text is cleared on closing search,
            // so each change replaces the list with the current word's results.
            _mainPage.WyszukajNotatekPoSlowie(tbSzukane.Text);
            lbPodgladNotatek.ItemsSource = null;
            lbPodgladNotatek.ItemsSource = _mainPage.ListaNotatekPoSlowie;
        }

        /// <summary>
        /// Pokazuje 3 opcje do wyboru po tym jak użytkownik nacisnął na ikonę Plus
        /// w aplikacji
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDodajElement_Click(object sender, RoutedEventArgs e)
        {
            ContextMenu kontekst = new ContextMenu();
            kontekst.Background = new SolidColorBrush(Color.FromArgb(255,134,124,124));
            // The menu is built in code because it is opened from another menu item; the offset
            // places it lower on the screen.
            kontekst.VerticalOffset = 300;
            // Wybór z galerii
            MenuItem galeria = new MenuItem();
            galeria.Header = "Obrazek z galerii";
            galeria.Style = Application.Current.Resources["StylMenu"] as Style;
            galeria.Click += new RoutedEventHandler(miGaleria_Click);
            kontekst.Items.Add(galeria);
            // Aparat
            MenuItem aparat = new MenuItem();
            aparat.Header = "Zdjęcie";
            aparat.Style = Application.Current.Resources["StylMenu"] as Style;
            aparat.Click += new RoutedEventHandler(miAparat_Click);
            kontekst.Items.Add(aparat);
            // Nagranie
            MenuItem nagrywanie = new MenuItem();
            nagrywanie.Header = "Rejestruj dzwięk";
            nagrywanie.Style = Application.Current.Resources["StylMenu"] as Style;
            nagrywanie.Click += new RoutedEventHandler(miRejestrowanie_Click);
            kontekst.Items.Add(nagrywanie);
            kontekst.IsOpen = true;
        }

        private void miRejestrowanie_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/RejestrujDzwiek.xaml", UriKind.RelativeOrAbsolute));
        }

        /// <summary>
        /// Funkcja, która odpowiada za wykonanie zdjęcia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miAparat_Click(object sender, RoutedEventArgs e)
        {
            camera.Show();
        }

        /// <summary>
        /// Funkcja, która odpowiada za zapisanie zdjęcia w notatce
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void kamera_Completed(object sender, PhotoResult e)
        {
            // A cancelled capture returns no photo, so only an OK result creates an attachment.
            if (e.TaskResult == TaskResult.OK)
            {
                PojedynczeZdjecie zdjecie = new PojedynczeZdjecie();
                zdjecie.Zdjecie = e.ChosenPhoto;
                // The file name comes from the current time, with "/" and ":" replaced so the
                // result can serve as a file name; for example "12/05/2011 14:30:00" becomes
                // "12-05-2011 14.30.00.jpg". Two photos taken within the same second get the same
                // name.
                zdjecie.Nazwa = System.DateTime.Now.ToString();
                zdjecie.Nazwa = zdjecie.Nazwa.Replace("/", "-");
                zdjecie.Nazwa = zdjecie.Nazwa.Replace(":", ".");
                zdjecie.Nazwa = zdjecie.Nazwa + ".jpg";
                zdjecie.Zrudlo = "Aparat";
                _mainPage.AktualizujNotatke(zdjecie);
            }
        }

        /// <summary>
        /// Funkcja, która przekierowywuje na stronę z wybraniem obrazka z galerii
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miGaleria_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/WybierzZGaleri.xaml", UriKind.RelativeOrAbsolute));            
        }

        private void miEdytuj_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/DodajNotatke.xaml", UriKind.RelativeOrAbsolute));
        }

        private void lbPodgladNotatek_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A tap with nothing selected does nothing; otherwise the first selected note becomes
            // the current one before the preview page opens.
            if (lbPodgladNotatek.SelectedItems.Count > 0)
            {
                Notatka notatka = lbPodgladNotatek.SelectedItems[0] as Notatka;
                _mainPage.AktualnieWybranaNotatka = notatka;
                NavigationService.Navigate(new Uri("/View/Podglad.xaml", UriKind.RelativeOrAbsolute));
            }
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Klik");
        }
    }
}
