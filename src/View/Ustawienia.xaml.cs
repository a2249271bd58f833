/*
 * Shows and saves where the app stores its data, using a settings view model. When the page loads
 * and settings exist, it reads them and checks the radio button matching the stored
 * "Przechowywanie" text; if no settings exist, it loads the defaults instead. Checking a radio
 * button passes that button's text back to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Notatki.ViewModel;
using System.IO.IsolatedStorage;
using Notatki.Model;
using Microsoft.Phone.Controls;

namespace Notatki.View
{
    public partial class Ustawienia : PhoneApplicationPage
    {
        // Konstruktor
        private UstawieniaViewModel _ustawienia = new UstawieniaViewModel();
        /// <summary>
        /// Filled only when settings already exist, and read only in the Loaded handler.
        /// </summary>
        private IsolatedStorageSettings isoSettings;        

        public Ustawienia()
        {
            InitializeComponent();                      
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            if (_ustawienia.IstniejaUstawienia)
            {
                isoSettings = _ustawienia.PobierzWszystkieUstawienia();
                // Pobranie wartości przechowywania i ustawienie radio buttona
                if (isoSettings["Przechowywanie"] is string)
			    {     
			        String przechowyanie= isoSettings["Przechowywanie"] as string;
			        // A stored value other than these two leaves both radio buttons as they were.
			        switch (przechowyanie) 
			        {
			            case "IsolatedStorage":
			                rbIsolatedStorage.IsChecked = true;
			                break;
			            case "Galeria":
			                rbGaleria.IsChecked = true;
			                break;
			        }
			    }
            }
            else
            {
                // No radio button is checked on this path.
                _ustawienia.WczytajDomyslneUstawienia();
            }

        }

        /// <summary>
        /// Funkcja wykonywana po zmianie radio buttona zapisująca przechowywanie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbPrzechowywanie_Checked(object sender, RoutedEventArgs e)
        {
            // The saved choice is the checked button's Content text.
            _ustawienia.UstawPrzechowywanie((sender as RadioButton).Content.ToString());
        }        
    }

}
