/*
 * Describes one audio recording as a data contract: name, size text, duration text and its bytes
 * in a MemoryStream. Two read-only properties are computed on each read and are not serialized,
 * since they lack DataMember: a label joining duration and size, and a play icon chosen by the
 * phone theme's background colour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;

namespace Notatki.Model
{
        [DataContract]
    public class NagranieInfo
    {
        /// <summary>
        /// Konstruktor operacji
        /// </summary>
        public NagranieInfo() { }
        [DataMember]
        public string Nazwa { get; set; }
        [DataMember]
        public string Wielkosc { get; set; }
        [DataMember]
        public string CzasTrwania { get; set; }
        [DataMember]
        public MemoryStream Nagranie { get; set; }
        /// <summary>
        /// Zwraca string z informacją o długości i wielkości nagrania
        /// </summary>
        public string PamiecCzas
        {
            get        {
                // Example: CzasTrwania "00:05" and Wielkosc "12 KB" give "00:05 = 12 KB"; a null
                // part is joined as empty text.
                return this.CzasTrwania + " = " + this.Wielkosc;   }
        }
        /// <summary>
        /// Zwraca zależnie od tematu ui obrazek play
        /// </summary>
        public ImageSource ImgPlay
        {
            get
            {
                SolidColorBrush b = Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;
                // An opaque black background, the dark theme, gets play.png; every other
                // background colour gets the other icon.
                Color c = Color.FromArgb(255, 0, 0, 0);
                Uri uri;
                //obrazek zależny od wybranego tematu
                if (b.Color == c)
                {
                    uri = new Uri("/Notatki;component/Images/play.png", UriKind.Relative);
                    return new BitmapImage(uri);
                }
                else
                {
                    uri = new Uri("/Notatki;component/Images/appbar.transport.play.rest.png", UriKind.Relative);
                    return new BitmapImage(uri);
                }
            }
        }
    }
}
