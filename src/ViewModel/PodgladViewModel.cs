using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Phone;
using System.Xml;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using System.Windows;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.Windows.Threading;
using Notatki.Model;
using System.Linq;
using System.Windows.Media.Animation;

namespace Notatki.ViewModel
{
    public class PodgladViewModel : ViewModelBazowa
    {
        private Model.Notatka _notatka;
        private ImageSource _ulubione;
        /// <summary>
        /// Playback uses the microphone's sample rate in mono, matching the format the recordings
        /// are captured in.
        /// </summary>
        private DynamicSoundEffectInstance _odtwarzaj = new DynamicSoundEffectInstance(Microphone.Default.SampleRate, AudioChannels.Mono);
        private string _tresc = string.Empty;
        private List<ImageSource> _zdjecia = new List<ImageSource>();
        private List<NagranieInfo> _nagrania = new List<NagranieInfo>();
        // Konstruktor
        public PodgladViewModel()
        {
            // używane do odtwarzania dźwięku
            DispatcherTimer dt = new DispatcherTimer();
            // XNA audio needs FrameworkDispatcher.Update called regularly outside an XNA game
            // loop; 33 ms is about 30 calls a second. Errors during the update are ignored so the
            // timer keeps running.
            dt.Interval = TimeSpan.FromMilliseconds(33);
            dt.Tick += new EventHandler(dt_Tick);
            dt.Start();
        }
        // używane do odtwarzania dźwięku
        private void dt_Tick(object sender, EventArgs e)
        {
            try
            {
                FrameworkDispatcher.Update();
            }
            catch
            { }
        }
        public Model.Notatka Notatka
        {
            set { _notatka = value; }
            get
            {
                return _notatka;
            }
        }
        public string Tresc
        {
            get
            {
                return _tresc;
            }
            set
            {
                _tresc = value;
                NotifyPropertyChanged("Tresc");
            }
        }
        public List<ImageSource> Zdjecia
        {
            get
            {
                return _zdjecia;
            }
        }
        public ImageSource DodajZdjecie
        {
            set
            {
                _zdjecia.Add(value);
                NotifyPropertyChanged("Zdjecia");
            }
        }
        public List<NagranieInfo> Nagrania
        {
            get
            {
                return _nagrania;
            }
        }
        public NagranieInfo DodajNagranie
        {
            set
            {
                _nagrania.Add(value);
                NotifyPropertyChanged("Nagrania");
            }
        }

        public ImageSource Ulubione
        {
            get
            {
                return _ulubione;
            }
            set
            {
                _ulubione = value;
                NotifyPropertyChanged("Ulubione");
            }
        }
        /// <summary>
        /// Funkcja, która odpowiada za wypełnienie danych na stronie
        /// Wywoływana w zdarzeniu OnNavigatedTo
        /// </summary>
        public void Wypelnij()
        {
            // Treść
            if (String.IsNullOrEmpty(Notatka.Tresc))
            {
                Tresc = "Brak treści";
            }
            else
            {
                Tresc = Notatka.Tresc;
            }
            // Zdjęcia
            if (Notatka.ZdjeciaZApadatu.Count > 0)
            {
                ZaladujZdjecia(Notatka.ZdjeciaZApadatu);
            }
            // Nagrania; loaded even when there are none, so a deleted last recording leaves the list
            ZaladujNagrania(Notatka.NagraniaAudio);

        }
        /// <summary>
        /// Funkcja, która ładuje nagrania z katalogu aplikacji na podstawie ścierzki
        /// </summary>
        /// <param name="nagraniaAudio"></param>
        private void ZaladujNagrania(List<string> nagraniaAudio)
        {
            // The lists are cleared before loading so filling the page again does not add
            // duplicates.
            Nagrania.Clear();
            foreach (string nagranie in nagraniaAudio)
            {
                using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    using (IsolatedStorageFileStream fileStream = isoFile.OpenFile(nagranie, System.IO.FileMode.Open, FileAccess.Read))
                    {
                        // The whole recording is read into memory so the file can be closed while
                        // playback still uses the data.
                        byte[] data = new byte[fileStream.Length];
                        fileStream.Read(data, 0, data.Length);
                        NagranieInfo ni = new NagranieInfo();
                        ni.Nagranie = new MemoryStream(data);
                        // Stored paths begin with the 9-character prefix "nagrania\", so
                        // Substring(9) leaves only the file name; UsunNagranie puts the same
                        // prefix back.
                        ni.Nazwa = nagranie.Substring(9);
                        DodajNagranie = ni;
                    }
                }
            }
        }
        /// <summary>
        /// Funkcja, która ładuje zdjęcia z katalogu aplikacji lub galerii na podstawie ścierzki
        /// </summary>
        /// <param name="scierzka"></param>
        public void ZaladujZdjecia(List<string> scierzka)
        {
            Zdjecia.Clear();
            foreach (string zrodlo in scierzka)
            {
                ImageSource obrazek = null;
                // Paths starting with "zdjecia" are files in isolated storage; any other value is
                // treated as a picture name in the media library.
                if (zrodlo.StartsWith("zdjecia", StringComparison.Ordinal))
                {
                    using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        using (IsolatedStorageFileStream fileStream = isoFile.OpenFile(zrodlo, System.IO.FileMode.Open, FileAccess.Read))
                        {
                            obrazek = PictureDecoder.DecodeJpeg(fileStream);
                        }
                    }
                }
                else
                {
                    using (MediaLibrary biblioteka = new MediaLibrary())
                    {
                        // A library picture is found by its name and only the first match is
                        // used; if no name matches, the photo stays null.
                        foreach (Microsoft.Xna.Framework.Media.Picture pic in biblioteka.Pictures)
                        {
                            if (zrodlo == pic.Name)
                            {
                                using (Stream strumien = pic.GetImage())
                                {
                                    obrazek = PictureDecoder.DecodeJpeg(strumien);
                                }
                                break;
                            }
                        }
                    }
                }
                // Added even when null, so each photo keeps the position of its path in the note,
                // which UsunZdjecie relies on.
                DodajZdjecie = obrazek;
            }
        }
        /// <summary>
        /// Funkcja, która odpowiada za odtwarzanie pojedynczego nagrania
        /// </summary>
        /// <param name="ni"></param>
        public void Graj(NagranieInfo ni)
        {
            // Playing or paused audio is stopped before a new buffer is submitted, so the new
            // recording does not queue up behind the old one.
            if (_odtwarzaj.State == SoundState.Playing)
            {
                _odtwarzaj.Stop();
            }
            if (_odtwarzaj.State == SoundState.Paused)
            {
                _odtwarzaj.Stop();
            }
            _odtwarzaj.SubmitBuffer(ni.Nagranie.ToArray());
            _odtwarzaj.Play();
        }

        /// <summary>
        /// Funkcja, która usuwa nagranie z pamięci
        /// </summary>
        /// <param name="ni"></param>
        public void UsunNagranie(NagranieInfo ni)
        {
            // Usunięcie pliku
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                string deletePath = "nagrania\\" + ni.Nazwa;
                if (isoFile.FileExists(deletePath))
                {
                    // The file is deleted, its path is removed from the note and the note is
                    // saved, all only when the file exists; otherwise the note is left unchanged.
                    isoFile.DeleteFile(deletePath);
                    // Usunięcie ścierzki z listy
                    Notatka.NagraniaAudio.Remove(deletePath);
                    ZapiszNotatke();
                }
            }
        }

        public void ZapiszNotatke()
        {
            try
            {
                XmlWriterSettings ustawienia = new XmlWriterSettings();
                ustawienia.Indent = true;

                // zapis w isolated storages
                using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
                {
                    // The file name comes from the note's name, so two notes with the same name
                    // share one file.
                    string sciezka = @"notatki\" + Notatka.Nazwa + ".xml";
                    // usunięcie, gdy plik już jest
                    if (isoFile.FileExists(sciezka))
                    {
                        isoFile.DeleteFile(sciezka);
                    }
                    using (IsolatedStorageFileStream fileStream = isoFile.CreateFile(sciezka))
                    {
                        XmlSerializer xms = new XmlSerializer(typeof(Model.Notatka));
                        using (var zapis = XmlWriter.Create(fileStream, ustawienia))
                        {
                            // Serializowanie klasy Notatka do wskazanego pliku
                            xms.Serialize(zapis, Notatka);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("zzapis: "+ex.Message);
            }
        }

        /// <summary>
        /// Removes the photo from the note as UsunNagranie removes a recording: its path (at the
        /// image's position in Zdjecia) leaves the list, a file in isolated storage is deleted (a
        /// gallery picture stays in the gallery) and the note is saved.
        /// </summary>
        internal void UsunZdjecie(ImageSource imageSource)
        {
            int indeks = Zdjecia.IndexOf(imageSource);
            // With no photo selected nothing is removed.
            if (indeks < 0)
            {
                return;
            }
            string sciezka = Notatka.ZdjeciaZApadatu[indeks];
            Zdjecia.RemoveAt(indeks);
            Notatka.ZdjeciaZApadatu.RemoveAt(indeks);
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (isoFile.FileExists(sciezka))
                {
                    isoFile.DeleteFile(sciezka);
                }
            }
            ZapiszNotatke();
        }
    }
}
