/*
 * Models one note: its text, creation time, recorded audio paths, photo paths and the tags found
 * in the text, raising PropertyChanged for bound views. Setting Tresc reparses Tag from the '#'
 * words in the text. The read-only properties derive display values: Nazwa turns the creation time
 * into a file-safe name, and PierwszeZdjecie decodes the first photo from isolated storage or the
 * phone's media library. DodajNotatkeViewModel fills a note and writes it with XmlSerializer,
 * which writes only public read-write properties, so the derived values are recomputed on every
 * read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone;
using System.Linq;

namespace Notatki.Model
{
    public class Notatka : INotifyPropertyChanged
    {
        private String _tresc = String.Empty;
        private String _nazwa = String.Empty;
        private List<String> _nagraniaAudio = new List<string>();
        private List<String> _zdjeciaZAparatu = new List<string>();
        private List<String> _tag = new List<string>();
        private DateTime _dataUtworzenia;

        public String Tresc
        {
            get { return _tresc; }
            set 
            { 
                _tresc = value;
                // Tags are rebuilt before the change is announced, so a listener for "Tresc"
                // already sees the matching Tag list; no "Tag" notification is raised because the
                // same list is changed in place.
                WyszukajTagi( value );
                NotifyPropertyChanged("Tresc");
            }
        }
        public DateTime DataUtworzenia 
        {
            get { return this._dataUtworzenia; }
            set 
            { 
                _dataUtworzenia = value;
                NotifyPropertyChanged( "DataUtworzenia" );
            }
        }
        public String KrotkaData
        {
            get { return DataUtworzenia.ToShortDateString(); }
        }
        public String Nazwa
        {
            get
            {
                // Slashes and colons from the culture's date text would act as path separators or
                // be invalid in a file name, so they are swapped; a time shown as 10:05:00 becomes
                // 10.05.00. ZapiszNotatke uses this as the note's file name.
                String s = DataUtworzenia.ToString();
                s = s.Replace( "/", "-" );
                s = s.Replace( ":", "." );
                return s;
            }
        }
        public String Wielkosc { get; set; }
        public String CzasTrwania { get; set; }
        public String PamiecCzas
        {
            get { return CzasTrwania + " = " + Wielkosc; }
        }
        public List<String> NagraniaAudio 
        {
            get { return _nagraniaAudio; }
            set 
            { 
                _nagraniaAudio = value;
                NotifyPropertyChanged( "NagraniaAudio" );
            } 
        }
        public ImageSource PierwszeZdjecie
        {
            get
            {
                ImageSource i = null;
                // Decodes on every read with no caching, and gives null when the note has no
                // photos.
                if ( ZdjeciaZApadatu != null && ZdjeciaZApadatu.Count > 0 )
                {
                    i = ZaladujZdjecie( ZdjeciaZApadatu.ToArray()[0] );
                }
                return i;
            }
        }
        public List<String> ZdjeciaZApadatu
        {
            get { return _zdjeciaZAparatu; }
            set 
            { 
                _zdjeciaZAparatu = value;
                NotifyPropertyChanged( "ZdjeciaZApadatu" );
            }
        }
        public List<String> Tag 
        {
            get { return _tag; }
            set 
            { 
                _tag = value;
                NotifyPropertyChanged("Tag");
            }
        }

        /// <summary>
        /// Paths beginning with "zdjecia" are files in that isolated storage folder; any other
        /// string is taken as a media library picture name, and the first picture with exactly that
        /// name is decoded. Returns null when nothing matches.
        /// </summary>
        private WriteableBitmap ZaladujZdjecie( string scierzka )
        {
            WriteableBitmap wbmp = null;
            if ( scierzka.StartsWith( "zdjecia", StringComparison.Ordinal ) )
            {
                using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                {
                    using ( IsolatedStorageFileStream isoStream = iso.OpenFile( scierzka, System.IO.FileMode.Open, System.IO.FileAccess.Read ) )
                    {
                        wbmp = Microsoft.Phone.PictureDecoder.DecodeJpeg( isoStream );
                    }
                }
            }
            else
            {
                using ( MediaLibrary _mediaLibrary = new MediaLibrary() )
                {
                    foreach ( Picture _zdjecie in _mediaLibrary.Pictures )
                    {
                        if ( scierzka == _zdjecie.Name )
                        {
                            using ( Stream obraz = _zdjecie.GetImage() )
                            {
                                wbmp = Microsoft.Phone.PictureDecoder.DecodeJpeg( obraz );
                            }
                            break;
                        }
                    }
                }

            }
            return wbmp;
        }
        private void WyszukajTagi( String _tresc )
        {
            Tag.Clear();
            // Example: "buy #milk now #eggs" splits into "buy ", "milk now ", "eggs"; element 0 is
            // the text before the first '#', so the loop starts at 1 and yields "milk" and "eggs",
            // each cut at its first space.
            String[] tags = _tresc.Split( new Char[] { '#' } );

            int i = 0;

            // With a leading '#', element 0 is empty and element 1 is the first tag, cut at a space
            // like the others.
            if ( _tresc.StartsWith( "#" ) )
            {
                Tag.Add( tags[1].Split( new Char[] { ' ' } )[0] );
                i = 2;
            }
            else
            {
                i = 1;
            }
            

            // Text with no '#' gives one element, so nothing is added and Tag stays empty; a '#'
            // followed by a space or at the very end adds an empty tag.
            for ( int s = i; s < tags.Length; s++ )
            {
                String[] _lista = tags[s].Split(new Char[] { ' ' });
                Tag.Add( _lista[0] );
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged( String propertyName )
        {
            if ( PropertyChanged != null )
                PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );
        }
    }
}
