/*
 * Loads every picture from the phone's media library when constructed, decoding each into a
 * WriteableBitmap for Zdjecia. Obrazek and Nazwa hold a chosen picture's stream and name, assigned
 * by callers.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Media;
using System.IO;
using Microsoft.Phone;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace Notatki.ViewModel
{
    public class WybierzZGaleriViewModel : ViewModelBazowa
    {
        private Stream s;
        private String nazwa;
        private List<ImageSource> _listaZdjec = new List<ImageSource>();

        public WybierzZGaleriViewModel()
        {
            PobierzZdjecia();
        }

        public List<ImageSource> Zdjecia
        {
            get { return _listaZdjec; }
        }
        public Stream Obrazek
        {
            get { return s; }
            set { s = value; }
        }
        public String Nazwa
        {
            get { return nazwa; }
            set { nazwa = value; }
        }

        /// <summary>
        /// Decodes every picture in full up front, so time and memory grow with the library's size;
        /// each source stream is closed once decoded.
        /// </summary>
        private void PobierzZdjecia() 
        {
            MediaLibrary _mediaLibrary = new MediaLibrary();
            PictureCollection _lista = _mediaLibrary.Pictures;

            WriteableBitmap wbmp;

            foreach ( Picture _zdjecie in _lista )
            {
                using ( Stream obraz = _zdjecie.GetImage() )
                {
                    wbmp = Microsoft.Phone.PictureDecoder.DecodeJpeg( obraz );
                }
                _listaZdjec.Add( wbmp );
            }            
            NotifyPropertyChanged("Zdjecia");
        }
    }
}
