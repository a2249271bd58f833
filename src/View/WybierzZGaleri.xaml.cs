using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Shell;
using Notatki.ViewModel;
using Notatki.Model;

namespace Notatki.View
{
    public partial class WybierzZGaleri : PhoneApplicationPage
    {
       /// <summary>
        /// Zmienna przechowująca i obługująca dane wykorzystywane w tym oknie  
       /// </summary>
        WybierzZGaleriViewModel _wybur = new WybierzZGaleriViewModel();

        //Konstruktor Page
        public WybierzZGaleri()
        {
            InitializeComponent();
            // Thumbnails come from the view model; their order must match media.Pictures, since
            // the selected index is used on it directly.
            ImageList.ItemsSource = _wybur.Zdjecia;
            // The picture shown at first is loaded as Left and Right load theirs, so it can be
            // picked at once.
            if (_wybur.Zdjecia.Count > 0)
            {
                Powiekszenie();
            }
         }
        /// <summary>
        /// Pobranie z Media library referencji do zdjęcia
        /// załadowanie zdjęcia do podgladu 
        /// </summary>
        private void Powiekszenie()
        { 
            //kolekcja zdjęc
            MediaLibrary media=new MediaLibrary();
            // Loads the picture at the selected index; the index must lie within media.Pictures.
            BitmapImage bImg = new BitmapImage();
            //załadowanie zdjęcia do wyświetlenia
            _wybur.Obrazek = media.Pictures[ImageList.SelectedItemIndex].GetImage();
            // The preview below opens its own GetImage stream, so the stream kept in Obrazek is
            // not shared with the bitmap.
            _wybur.Nazwa = media.Pictures[ImageList.SelectedItemIndex].Name;
            //załadowanie BitmapImage; its stream is closed once the bitmap is set
            using (var podglad = media.Pictures[ImageList.SelectedItemIndex].GetImage())
            {
                bImg.SetSource(podglad);
            }
            //wyświetlenie podglądu
            imgPodglad.Source = bImg;
        }

        /// <summary>
        /// Zapis zdjęcia i powrót do strony DodajNotatke
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWybierz_Click(object sender, EventArgs e)
        {
            // DodajNotatke picks up App.Obrazek in OnNavigatedTo after GoBack; the source Galeria
            // makes the save record only the name.
            App.Obrazek = new PojedynczeZdjecie()
            {
                Zdjecie=_wybur.Obrazek,
                Nazwa = _wybur.Nazwa,
                Zrudlo="Galeria"

            };
           
            NavigationService.GoBack();
        }

        /// <summary>
        /// Nawigacja na cofnij
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Left(object sender, MouseButtonEventArgs e)
        {
            // Stops at the first item; index 0 has nothing before it.
            if (ImageList.SelectedItemIndex > 0)
            {
                ImageList.SelectedItemIndex = ImageList.SelectedItemIndex - 1;
                Powiekszenie();
            }
        }

        /// <summary>
        /// Nawigacja do przodu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Right(object sender, MouseButtonEventArgs e)
        {
            // Stops at the last item, Items.Count - 1.
            if (ImageList.SelectedItemIndex < ImageList.Items.Count - 1)
            {
                ImageList.SelectedItemIndex = ImageList.SelectedItemIndex + 1;
                Powiekszenie();
            }
        }
        /// <summary>
        /// Zdarzenie załadowania strony
        /// Wczytywanie obrazka zależnie od wybranego tematu
        /// Przypisaanie do Obrazka_BitmapImage i zmiana obrazka na stronie
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            //pobranie zmiennej informacjuej o wybranym motywie
            var uiMotyw = Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;           
            // An opaque black background means the dark theme, which gets tyl.png and przud.png;
            // other themes get the czarne variants.
            Color kolor = Color.FromArgb(255, 0, 0, 0);
            ImageSource imgSource;
            Uri uri;

            // Ustawienie koloru wczytanych obrazów, zmiana obrazków
            if (uiMotyw.Color == kolor)
            {
                uri = new Uri("/Notatki;component/Images/tyl.png", UriKind.Relative);
                imgSource = new BitmapImage(uri);
                this.imgTyl.Source = imgSource;
                uri = new Uri("/Notatki;component/Images/przud.png", UriKind.Relative);
                imgSource = new BitmapImage(uri);
                this.imgPrzud.Source = imgSource;
           }
            else
            {
                uri = new Uri("/Notatki;component/Images/tyl.czarne.png", UriKind.Relative);
                imgSource = new BitmapImage(uri);
                this.imgTyl.Source = imgSource;
                uri = new Uri("/Notatki;component/Images/przud.czarne.png", UriKind.Relative);
                imgSource = new BitmapImage(uri);
                this.imgPrzud.Source = imgSource; 
            }

        }

    }
}
