/*
 * Backs the add and edit note page: it collects the note text, photos from the camera, gallery or
 * isolated storage, and audio recordings, and writes them as one note. Photos enter through
 * DodajZdjecie and recordings through Nagrania, each refreshing a count and icon via
 * UaktywnijIkony. For editing, ZaladujZdjecia and ZaladujNagrania reload a saved note's files, and
 * TrybEdycji and DataUtworzenia must be set before ZapiszNotatke. That method stores photos and
 * recordings first, then serializes a Notatka to "notatki\\<name>.xml". Each photo is tagged
 * "Aparat" or "Galeria", and only "Aparat" photos are written to storage on save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Notatki.Model;
using System.IO.IsolatedStorage;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;
using Microsoft.Phone.Tasks;

namespace Notatki.ViewModel
{
    public class DodajNotatkeViewModel : ViewModelBazowa
    {
        private List<NagranieInfo> _listaNagran = new List<NagranieInfo>();

        public List<NagranieInfo> Nagrania
        {
            get
            {
                return _listaNagran;
            }
            set
            {
                // Appends every item of the given list to the existing one instead of replacing
                // it, so the getter keeps returning the same list instance.
                foreach (NagranieInfo ni in value)
                {                    
                    _listaNagran.Add(ni);
                }
                UaktywnijIkony(2);
                NotifyPropertyChanged("Nagrania");
            }
        }

        private List<PojedynczeZdjecie> _zdjeciaZAparatu = new List<PojedynczeZdjecie>();
        public List<PojedynczeZdjecie> ZdjeciaZAparatu
        {
            get { return _zdjeciaZAparatu; }                        
        }
        /// <summary>
        /// Write-only: each assignment appends one photo and refreshes the photo count and icon.
        /// </summary>
        public PojedynczeZdjecie DodajZdjecie
        {
            set
            {
                _zdjeciaZAparatu.Add(value);
                UaktywnijIkony(1);
            }
        }

        private string _trescNotatki = String.Empty;
        private string _iloscZdjec = String.Empty;
        private string _iloscNagran = String.Empty;
        private bool _trybEdycji = false;
        private DateTime _dataUtworzenia;
        private ImageSource _imgZdjecia;
        private ImageSource _imgNagrania;

        public string IloscNagran
        {
            get { return _iloscNagran; }
            set 
            { 
                _iloscNagran = value;
                NotifyPropertyChanged("IloscNagran");
            }
        }
        public string IloscZdjec 
        {
            get { return _iloscZdjec; }
            set 
            { 
                _iloscZdjec = value;
                NotifyPropertyChanged("IloscZdjec");
            } 
        }

        /// <summary>
        /// Builds a new list on every read, decoding every photo stream again.
        /// </summary>
        public List<ImageSource> Miniaturki
        {
            get 
            {
                List<ImageSource> list = new List<ImageSource>();

                WriteableBitmap wbmp;

                foreach (PojedynczeZdjecie _zdjecie in ZdjeciaZAparatu)
                {
                    wbmp = Microsoft.Phone.PictureDecoder.DecodeJpeg(_zdjecie.Zdjecie);                    
                    list.Add(wbmp);
                }
                return list;
            }
        }
        /// <summary>
        /// When true, ZapiszNotatke reuses DataUtworzenia instead of the current time, so the note
        /// keeps its file name and its old file is replaced.
        /// </summary>
        public bool TrybEdycji
        {
            get { return _trybEdycji; }
            set
            {
                _trybEdycji = value;
            }
        }
        public ImageSource ImgZdjecia
        {
            get { return _imgZdjecia; }
            set
            {
                _imgZdjecia = value;
                NotifyPropertyChanged("ImgZdjecia");
            }
        }
        public ImageSource ImgNagrania
        {
            get { return _imgNagrania; }
            set
            {
                _imgNagrania = value;
                NotifyPropertyChanged("ImgNagrania");
            }
        }

        /// <summary>
        /// i picks what to refresh: 1 for photos, 2 for recordings, and any other value does
        /// nothing. The theme background is compared with opaque black to choose between the two
        /// images for each icon.
        /// </summary>
        public void UaktywnijIkony( byte i )
        {
            SolidColorBrush brush = Application.Current.Resources["PhoneBackgroundBrush"] as SolidColorBrush;
            Color color = Color.FromArgb( 255, 0, 0, 0 );

            switch ( i )
            {
                case 1:
                    // With no photos the icon is cleared, but IloscZdjec keeps its previous text.
                    if ( ZdjeciaZAparatu.Count > 0 )
                    {
                        IloscZdjec = ZdjeciaZAparatu.Count.ToString();
                        if ( brush.Color == color )
                        {
                            Uri uri1 = new Uri( "/Notatki;component/Images/obrazek.png", UriKind.Relative );
                            ImgZdjecia = new BitmapImage( uri1 );
                        }
                        else
                        {
                            Uri uri2 = new Uri( "/Notatki;component/Images/appbar.feature.camera.rest.png", UriKind.Relative );
                            ImgZdjecia =  new BitmapImage( uri2 );
                        }
                    }
                    else
                    {
                        ImgZdjecia = null;
                    }
                    break;
                case 2:
                    if ( Nagrania.Count > 0 )
                    {
                        IloscNagran = Nagrania.Count.ToString();
                        if ( brush.Color == color )
                        {
                            Uri uri1 = new Uri( "/Notatki;component/Images/nagrania.png", UriKind.Relative );
                            ImgNagrania = new BitmapImage( uri1 );
                        }
                        else
                        {
                            Uri uri2 = new Uri( "/Notatki;component/Images/nagrania.czarne.png", UriKind.Relative );
                            ImgNagrania = new BitmapImage( uri2 );
                        }
                    }
                    else
                    {
                        ImgNagrania = null;
                    }
                    break;
                default:
                    break;
            }
        }

        public string TrescNotatki 
        {
            get { return _trescNotatki; }
            set { _trescNotatki = value; }
        }
        public DateTime DataUtworzenia 
        {
            get { return _dataUtworzenia;}
            set { _dataUtworzenia = value; }
        }

        /// <summary>
        /// Rebuilds a saved note's photo list: "zdjecia" paths are read fully from isolated storage
        /// into memory, so the stream stays usable after the file is closed, and other strings are
        /// matched by name against the media library. An empty list changes nothing.
        /// </summary>
        public void ZaladujZdjecia( List<String> scierzka )
        {
            if ( scierzka.Count > 0 )
            {
                PojedynczeZdjecie pojedynczeZdjecie;
                foreach ( String s in scierzka )
                {
                    pojedynczeZdjecie = new PojedynczeZdjecie();
                    if ( s.StartsWith( "zdjecia", StringComparison.Ordinal ) )
                    {
                        using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                        {
                            using ( IsolatedStorageFileStream isoStream = iso.OpenFile( s, System.IO.FileMode.Open, System.IO.FileAccess.Read ) )
                            {
                                byte[] b = new byte[isoStream.Length];
                                isoStream.Read( b, 0, b.Length );
                                pojedynczeZdjecie.Zdjecie = new MemoryStream( b );
                                pojedynczeZdjecie.Zrudlo = "Aparat";
                                // Drops the 8-character "zdjecia\\" prefix, so "zdjecia\\x.jpg"
                                // gives "x.jpg" and ZapiszZdjecia rebuilds the same path when
                                // saving again.
                                pojedynczeZdjecie.Nazwa = s.Substring( 8 );
                            }
                        }
                    }
                    else
                    {
                        MediaLibrary _mediaLibrary = new MediaLibrary();

                        // When no gallery picture has this name the photo has no stream and is not
                        // added.
                        foreach ( Picture p in _mediaLibrary.Pictures )
                        {
                            if ( s == p.Name )
                            {
                                pojedynczeZdjecie.Zdjecie = p.GetImage();
                                pojedynczeZdjecie.Zrudlo = "Galeria";
                                pojedynczeZdjecie.Nazwa = p.Name;
                                break;
                            }
                        }
                    }
                    // Each added photo goes through DodajZdjecie, which refreshes the icon; the
                    // call after the loop refreshes it once more.
                    if ( pojedynczeZdjecie.Zdjecie != null ) DodajZdjecie = pojedynczeZdjecie;
                }

                UaktywnijIkony( 1 );
            }
        }

        /// <summary>
        /// Loads recorded audio from isolated storage, each under the name it was saved with, so
        /// saving again keeps its path; size and duration are left unset on the loaded items.
        /// </summary>
        public void ZaladujNagrania( List<String> _nagraniaAudio ) 
        {
            if ( _nagraniaAudio.Count > 0 )
            {
                List<NagranieInfo> list = new List<NagranieInfo>();

                using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                {
                    NagranieInfo nagranieInfo;
                    foreach ( String s in _nagraniaAudio )
                    {
                        nagranieInfo = new NagranieInfo();
                        // "nagrania\\a.wav" gives "a", as ZapiszNagrania builds the path.
                        nagranieInfo.Nazwa = s.Substring( 9, s.Length - 9 - 4 );
                        using ( IsolatedStorageFileStream isoStream = iso.OpenFile( s, System.IO.FileMode.Open, System.IO.FileAccess.Read ) )
                        {
                            // The whole file is copied into memory so the recording stays usable
                            // after the isolated storage file is closed.
                            byte[] b = new byte[isoStream.Length];
                            isoStream.Read( b, 0, b.Length );
                            nagranieInfo.Nagranie = new MemoryStream( b );
                        }
                        list.Add( nagranieInfo );
                    }
                }
                // Goes through the Nagrania setter, which appends these to any recordings already
                // in the list.
                Nagrania = list;
                UaktywnijIkony( 2 );
            }
        }

        /// <summary>
        /// One capture task serves the view model's whole lifetime; its Completed handler is
        /// attached once in the constructor.
        /// </summary>
        private CameraCaptureTask camera = new CameraCaptureTask();

        /// <summary>
        /// The camera is subscribed here, as DodajNotatke creates its view model with the page, so a
        /// photo taken while the app was suspended still reaches kamera_Completed.
        /// </summary>
        public DodajNotatkeViewModel()
        {
            camera.Completed += new EventHandler<PhotoResult>( kamera_Completed );
        }

        public void UruchomAparat() 
        {
            camera.Show();
        }

        /// <summary>
        /// Only a confirmed capture adds a photo; a cancelled one is ignored.
        /// </summary>
        private void kamera_Completed( object sender, PhotoResult e )
        {
            if ( e.TaskResult == TaskResult.OK )
            {
                PojedynczeZdjecie pojedynczeZdjecie = new PojedynczeZdjecie();

                pojedynczeZdjecie.Zdjecie = e.ChosenPhoto;
                // The name comes from the current time with '/' and ':' replaced and ".jpg" added,
                // so ZapiszZdjecia can use it as a file name under "zdjecia\\".
                pojedynczeZdjecie.Nazwa = DateTime.Now.ToString();
                pojedynczeZdjecie.Nazwa = pojedynczeZdjecie.Nazwa.Replace( "/", "-" );
                pojedynczeZdjecie.Nazwa = pojedynczeZdjecie.Nazwa.Replace( ":", "." ) + ".jpg";
                pojedynczeZdjecie.Zrudlo = "Aparat";

                DodajZdjecie = pojedynczeZdjecie;
            }
        }

        /// <summary>
        /// Photos and recordings are stored before the XML is written, so their paths are on the
        /// note when it is serialized. Any exception is shown in a message box and not rethrown.
        /// </summary>
        public void ZapiszNotatke() 
        {
            try
            {
                Notatka notatka = new Notatka();

                // Assigning Tresc also fills Tag from the '#' words in the text.
                notatka.Tresc = TrescNotatki;

                if ( _zdjeciaZAparatu.Count > 0 ) ZapiszZdjecia( ref notatka );
                if ( Nagrania.Count > 0 ) ZapiszNagrania( ref notatka );

                XmlWriterSettings ustawienia = new XmlWriterSettings();
                ustawienia.Indent = true;

                using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                {
                    if ( !iso.DirectoryExists( "notatki" ) ) iso.CreateDirectory( "notatki" );

                    String sciezka = String.Empty;
                    // Nazwa is built from DataUtworzenia, so the creation time must be set before
                    // the path is formed; in edit mode the stored time gives the old file's name,
                    // and that file is deleted before the note is written again.
                    if ( TrybEdycji )
                    {
                        notatka.DataUtworzenia = DataUtworzenia;
                        sciezka = "notatki\\" + notatka.Nazwa + ".xml";
                        if ( iso.FileExists( sciezka ) ) iso.DeleteFile( sciezka );
                    }
                    else
                    {
                        notatka.DataUtworzenia = DateTime.Now;
                        sciezka = "notatki\\" + notatka.Nazwa + ".xml";
                    }

                    using ( IsolatedStorageFileStream isoStream = iso.CreateFile( sciezka ) )
                    {
                        XmlSerializer serial = new XmlSerializer( typeof( Notatka ) );
                        using ( XmlWriter writer = XmlWriter.Create( isoStream, ustawienia ) )
                        {
                            serial.Serialize( writer, notatka );
                        }
                    }
                }

                // zmienna potrzebna do dodania tagow
                if ( TrybEdycji ) App.Notatka = notatka;
            }
            catch ( Exception e )
            {
                MessageBox.Show( "zzapis: " + e.Message );
            }
        }

        /// <summary>
        /// Paths take the form "nagrania\\&lt;Nazwa&gt;.wav", which ZaladujNagrania cuts back to a
        /// name. A file already present is not rewritten, so reloaded recordings keep their file.
        /// On an exception NagraniaAudio is not assigned and the note keeps its empty list.
        /// </summary>
        private void ZapiszNagrania( ref Notatka _notatka )
        {
            try
            {
                using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                {
                    if ( !iso.DirectoryExists( "nagrania" ) ) iso.CreateDirectory( "nagrania" );

                    List<String> list = new List<string>();
                    String nazwa;
                    foreach ( NagranieInfo nagranieInfo in Nagrania )
                    {
                        // Overwritten for every recording, so the note ends up with the last
                        // recording's size and duration.
                        _notatka.Wielkosc = nagranieInfo.Wielkosc;
                        _notatka.CzasTrwania = nagranieInfo.CzasTrwania;
                        nazwa = "nagrania\\" + nagranieInfo.Nazwa + ".wav";
                        list.Add( nazwa );
                        if ( !iso.FileExists( nazwa ) )
                        {
                            using ( IsolatedStorageFileStream isoStream = iso.CreateFile( nazwa ) )
                            {
                                // Writes the recording's bytes exactly as held in memory, with no
                                // header added.
                                isoStream.Write( nagranieInfo.Nagranie.ToArray(), 0, nagranieInfo.Nagranie.ToArray().Length );
                            }
                        }
                    }
                    _notatka.NagraniaAudio = list;
                }
            }
            catch ( Exception e )
            {
                MessageBox.Show( e.Message );
            }
        }        
        /// <summary>
        /// Builds the note's photo list: gallery photos are recorded by name only, while camera
        /// photos are stored according to the "Przechowywanie" setting. On an exception
        /// ZdjeciaZApadatu is not assigned and the note keeps its empty list.
        /// </summary>
        private void ZapiszZdjecia( ref Notatka _notatka )
        {
            try
            {
                String sciezka = String.Empty;

                using ( IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication() )
                {
                    List<String> lista = new List<String>();
                    foreach ( PojedynczeZdjecie s in _zdjeciaZAparatu )
                    {
                        if ( s.Zrudlo == "Aparat" )
                        {
                            sciezka = "zdjecia\\" + s.Nazwa;
                            // pobranie ustawienia gdzie ma byc zapisane zdjecie                             
                            switch ( ViewModel.UstawieniaViewModel.PobierzUstawienie( "Przechowywanie" ) )
                            {
                                case "IsolatedStorage":
                                    if ( !iso.DirectoryExists( "zdjecia" ) ) iso.CreateDirectory( "zdjecia" );

                                    // The path is recorded even when the file already exists, so a
                                    // reloaded photo stays on the note without being written
                                    // again.
                                    lista.Add( sciezka );

                                    if ( !iso.FileExists( sciezka ) )
                                    {
                                        using ( IsolatedStorageFileStream isoStream = iso.CreateFile( sciezka ) )
                                        {
                                            BitmapImage bmpImg = new BitmapImage();
                                            bmpImg.SetSource( s.Zdjecie );

                                            WriteableBitmap wBmpt = new WriteableBitmap( bmpImg );

                                            // Re-encodes at full pixel size with JPEG quality 85
                                            // rather than copying the original bytes.
                                            wBmpt.SaveJpeg( isoStream, wBmpt.PixelWidth, wBmpt.PixelHeight, 0, 85 );
                                        }
                                    }
                                    break;
                                case "Galeria":
                                    // The photo is saved to the media library under its name,
                                    // which is all the note records; loading later finds the
                                    // picture by that name.
                                    sciezka = s.Nazwa;
                                    lista.Add( sciezka );
                                    MediaLibrary _mediaLibrary = new MediaLibrary();
                                    _mediaLibrary.SavePicture( sciezka, s.Zdjecie );
                                    break;
                                // For any other setting value the camera photo is neither saved
                                // nor recorded on the note.
                                default:
                                    break;
                            }                            
                        }
                        else
                        {
                            lista.Add( s.Nazwa );
                        }
                    }
                    _notatka.ZdjeciaZApadatu = lista;
                }
            }
            catch ( Exception e )
            {
                MessageBox.Show( "Zapis zdjęcia" + e.Message );
            }
        } 
    }
}
