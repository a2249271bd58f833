using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Media;
using Notatki.ViewModel;
using Notatki.Model;

namespace Notatki.View
{
    public partial class DodajNotatke : PhoneApplicationPage
    {
     /// <summary>
        /// Wykonano zmiany w notatce
        /// służy do ostrzerzenia przed wyjściem z nieaktualną notatką
     /// </summary>
        bool zmiany = false;
        /// <summary>
        /// Zmienna przechowująca i obługująca dane wykorzystywane w tym oknie  
        /// </summary>
        DodajNotatkeViewModel _dodajNotatke = new DodajNotatkeViewModel();
        
        /// <summary>
        /// Tworzenie strony
        /// </summary>
        public DodajNotatke()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Zdarzenie załadowania strony
        /// ustawia powiązanie danych z viewmodel, ustawia autofocus i rodzaj klawiatury dla textboxa
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // The Default input scope gives the standard text keyboard.
            tbNotatka.InputScope = new InputScope(){Names={new InputScopeName(){NameValue=InputScopeNameValue.Default}}};
            tbNotatka.Focus();
            this.DataContext = _dodajNotatke;
        }
        /// <summary>
        /// Zdarzenie załadowania strony 
        /// sprawdza czy jest nowe zdjęcie i dodaje je do zmiennej
        /// sprawdza czy są zapisane nagrania i dodaje je do zmiennej
        /// jeżeli jest wywołany nowa notatka za pomocą edycji, tzn że App.Notatka<>null i ustawia tryb edycji
        /// </summary>
        /// <param name="e"></param>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // The App fields hand data between pages once; each is cleared after use so returning
            // here again does not add it twice.
            if (App.Obrazek != null)
            {
                _dodajNotatke.DodajZdjecie = App.Obrazek;
                App.Obrazek = null;
            }
            if (App.ListaNagran != null)
            {
                _dodajNotatke.Nagrania = App.ListaNagran;
                App.ListaNagran = null;
            }
            // App.Notatka is set when a note is selected, so non-null means editing an existing
            // note.
            if (App.Notatka != null)
            {
                PrzypiszDane(App.Notatka);
                _dodajNotatke.TrybEdycji = true;
                App.Notatka= null;
            }

        }
        /// <summary>
        /// Przypisanie danych do viewmodel i textboxa, ładowanie nagrań i zdjęć zapisanych z notatką
        /// </summary>
        /// <param name="_notatka"></param>
        private void  PrzypiszDane(Notatka _notatka)
        {
            _dodajNotatke.DataUtworzenia = _notatka.DataUtworzenia;
            _dodajNotatke.TrescNotatki = _notatka.Tresc;
            // Setting Text raises TextChanged; the text equals TrescNotatki, so the note is not
            // marked as changed.
            tbNotatka.Text = _notatka.Tresc;
            _dodajNotatke.ZaladujZdjecia(_notatka.ZdjeciaZApadatu);
            _dodajNotatke.ZaladujNagrania(_notatka.NagraniaAudio);
        }
        /// <summary>
        /// Zdarzenie przy wciśnięciu breloka Back WP7
        /// w metodzie BackKeyPress w OnBackKeyPress komendę Cancel ustawia na true, co spowoduje, że aplikacja się nie zamknie
        /// wrozony metoda powrotu bezpośrednio
        /// </summary>
        /// <param name="e"></param>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            //jeżeli wykonano zmiany w notatce, pyta czy zapisać zmiany
            if (zmiany && MessageBoxResult.OK == MessageBox.Show("Zapisać notatkę?", "Ostrzerzenie", MessageBoxButton.OKCancel))
            {
                _dodajNotatke.ZapiszNotatke();
            }
            // Cancel stops the default back handling; GoBack then leaves the page explicitly once
            // the question is answered.
            e.Cancel = true;

            NavigationService.GoBack();
        }
        /// <summary>
        /// Zdarzenie zmiany w textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbNotatka_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a text that differs from the view model's is a change.
            if (tbNotatka.Text != _dodajNotatke.TrescNotatki) zmiany = true;
            // Every edit is copied to the view model so ZapiszNotatke saves the current text.
            _dodajNotatke.TrescNotatki = tbNotatka.Text;
        }
        /// <summary>
        /// Aparat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miZdjecie_Click(object sender, EventArgs e)
        {
            _dodajNotatke.UruchomAparat();
            // Marked as changed when capture starts, even if the user cancels it.
            zmiany = true;
        }
        /// <summary>
        /// Zdarzenie przejście na inną stronę, rejestrowanie głosu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miRejestruj_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/RejestrujDzwiek.xaml", UriKind.Relative));
            zmiany = true;
        }
        /// <summary>
        /// Zdarzenie przejście na inną stronę, wykorzystywane do wyboru zdjęcia z galerii
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miGaleria_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/View/WybierzZGaleri.xaml", UriKind.Relative));
            zmiany = true;
        }
        /// <summary>
        /// Metoda wykorzystywana do dodania nagrania
        /// </summary>
        /// <param name="nagranieInfo"></param>
        public void DodajNagranie(List<NagranieInfo> nagranieInfo)
        {
            _dodajNotatke.Nagrania=nagranieInfo;
        }
        /// <summary>
        /// Zdarzenie zapisania notatki
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Zapisz_Click(object sender, EventArgs e)
        {

            // Saves without checking zmiany, then returns to the previous page.
            _dodajNotatke.ZapiszNotatke();
            NavigationService.GoBack();
        
        }
        /// <summary>
        /// Zdarzenie dodania tagu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnZnak_Click(object sender, RoutedEventArgs e)
        {
            // Inserts " #" at the caret and puts the caret after the "#": text "ab" with caret 1
            // becomes "a #b" with caret 3.
            int miejscenotowania = tbNotatka.SelectionStart;
            string tekst = tbNotatka.Text;
            string tekstPrzedMiejscemNotowania = tekst.Substring(0, tbNotatka.SelectionStart);
            string tekstZaMiejscemNotowania = tekst.Substring(tbNotatka.SelectionStart);
            tbNotatka.Text = tekstPrzedMiejscemNotowania + " #" + tekstZaMiejscemNotowania;
            tbNotatka.SelectionStart = miejscenotowania + 2;
            // Tapping the button moves focus to it; refocusing returns typing to the text box.
            tbNotatka.Focus();
        }

   }
}
