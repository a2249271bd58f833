/*
 * Drives MainPageViewModel through the main page's work on saved notes. Each test saves notes,
 * reloads them with SprawdzUstawienia and WczytajNotatki, then checks the note and tag lists,
 * search by word or tag, deletion with all of a note's files, and updates that attach recordings
 * and photos. Photos from the camera go to storage or the gallery according to the storage
 * setting; a picture picked from the gallery is kept by name only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Media;
using Notatki.Model;
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class MainPageTests : TestBazowy
    {
        /// <summary>MainPage's view model after its first load: settings checked, notes read.</summary>
        private static MainPageViewModel Glowna()
        {
            MainPageViewModel glowna = new MainPageViewModel();
            glowna.SprawdzUstawienia();
            glowna.WczytajNotatki();
            return glowna;
        }

        /// <summary>One saved note, held on MainPage as its context menu selects it.</summary>
        private static MainPageViewModel GlownaZWybranaNotatka()
        {
            NowaNotatka("notatka");
            MainPageViewModel glowna = Glowna();
            glowna.AktualnieWybranaNotatka = glowna.ListaNotatek.Single();
            return glowna;
        }

        [Fact]
        public void DodanaNotatkaJestNaLiscie()
        {
            // The note file is in place before the view model reads it.
            Notatka notatka = NowaNotatka("kup #mleko i #chleb");

            using (var iso = Magazyn()) Assert.Equal(new[] { notatka.Nazwa + ".xml" }, iso.GetFileNames("notatki\\"));
            MainPageViewModel glowna = Glowna();
            Assert.Equal("kup #mleko i #chleb", glowna.ListaNotatek.Single().Tresc);
            // Tags come without the '#' and in the order they stand in the text.
            Assert.Equal(new[] { "mleko", "chleb" }, glowna.ListaTagow);
        }

        [Fact]
        public void DwieNotatkiIKazdyTagRaz()
        {
            NowaNotatka("#dom #praca");
            NowaNotatka("#praca #sklep");
            // A corrupt file, read first, leaves the other notes and their tags in the lists.
            File.WriteAllText(Path.Combine(IsolatedStorageFile.Folder, "notatki", "0.xml"), "<Notatka>");

            MainPageViewModel glowna = Glowna();

            Assert.Equal(new[] { "#dom #praca", "#praca #sklep" }, glowna.ListaNotatek.Select(n => n.Tresc));
            // "praca" stands in both notes but is listed once, in the order tags are first met.
            Assert.Equal(new[] { "dom", "praca", "sklep" }, glowna.ListaTagow);
        }

        [Fact]
        public void UsuniecieNotatkiUsuwaJejPliki()
        {
            // Loaded while there are no notes yet; WczytajNotatki below reads the list again once
            // the note exists.
            MainPageViewModel glowna = Glowna();
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            // Under the default storage setting the note's photo goes into zdjecia, so deletion is
            // checked in all three folders.
            NowaNotatka("do usunięcia", Klip("a"));
            glowna.WczytajNotatki();
            glowna.AktualnieWybranaNotatka = glowna.ListaNotatek.Single();

            glowna.UsunNotatke();

            Assert.Empty(glowna.ListaNotatek);
            using (var iso = Magazyn())
            {
                Assert.Empty(iso.GetFileNames("notatki\\"));
                Assert.Empty(iso.GetFileNames("zdjecia\\"));
                Assert.Empty(iso.GetFileNames("nagrania\\"));
            }
        }

        [Fact]
        public void WyszukiwaniePoSlowie()
        {
            NowaNotatka("kupić mleko");
            NowaNotatka("zadzwonić");
            MainPageViewModel glowna = Glowna();

            // The word matches a part of the note's text.
            glowna.WyszukajNotatekPoSlowie("mleko");

            Assert.Equal(new[] { "kupić mleko" }, glowna.ListaNotatekPoSlowie.Select(n => n.Tresc));
        }

        [Fact]
        public void FiltrowaniePoTagu()
        {
            NowaNotatka("mleko #zakupy");
            NowaNotatka("spotkanie #praca");
            MainPageViewModel glowna = Glowna();

            // The tag is given without its '#'.
            glowna.WyszukajNotatekPoTagu("zakupy");

            Assert.Equal(new[] { "mleko #zakupy" }, glowna.ListaNotatekPoTagu.Select(n => n.Tresc));
        }

        [Fact]
        public void NagraniaDolaczoneDoWybranejNotatki()
        {
            MainPageViewModel glowna = GlownaZWybranaNotatka();
            // As MainPage.OnNavigatedTo on the way back from the recorder.
            App.ListaNagran = new List<NagranieInfo> { Klip("a"), Klip("bb") };

            glowna.AktualizujNotatke(App.ListaNagran);

            // Each recording is stored in the nagrania folder as its name with ".wav".
            Assert.Equal(new[] { "nagrania\\a.wav", "nagrania\\bb.wav" }, glowna.ListaNotatek.Single().NagraniaAudio);
            using (var iso = Magazyn()) Assert.True(iso.FileExists("nagrania\\a.wav") && iso.FileExists("nagrania\\bb.wav"));
        }

        [Fact]
        public void ZdjecieZAparatuWedlugUstawienia()
        {
            MainPageViewModel glowna = GlownaZWybranaNotatka();

            // As MainPage.kamera_Completed, once for each setting.
            glowna.AktualizujNotatke(new PojedynczeZdjecie { Zdjecie = new MemoryStream(Jpeg), Nazwa = "a.jpg", Zrudlo = "Aparat" });
            new UstawieniaViewModel().UstawPrzechowywanie("Galeria");
            // The note is taken from the list again so that the second update starts from the note
            // as saved with its first photo.
            glowna.AktualnieWybranaNotatka = glowna.ListaNotatek.Single();
            glowna.AktualizujNotatke(new PojedynczeZdjecie { Zdjecie = new MemoryStream(Jpeg), Nazwa = "b.jpg", Zrudlo = "Aparat" });

            // The storage photo is kept as a path under zdjecia, the gallery one by its name
            // alone.
            Assert.Equal(new[] { "zdjecia\\a.jpg", "b.jpg" }, glowna.ListaNotatek.Single().ZdjeciaZApadatu);
            Assert.Equal(Jpeg, Plik("zdjecia\\a.jpg"));
            // Only the second photo went to the media library.
            Assert.Equal("b.jpg", new MediaLibrary().Pictures.Single().Name);
        }

        [Fact]
        public void ZdjecieZGaleriiZapisanePoNazwie()
        {
            MediaLibrary biblioteka = new MediaLibrary();
            biblioteka.SavePicture("a.jpg", new MemoryStream(Jpeg));
            biblioteka.SavePicture("b.jpg", new MemoryStream(Jpeg));
            // The gallery picker lists both saved pictures.
            Assert.Equal(2, new WybierzZGaleriViewModel().Zdjecia.Count);
            MainPageViewModel glowna = GlownaZWybranaNotatka();

            // As WybierzZGaleri.btnWybierz_Click with the second picture, then MainPage.OnNavigatedTo.
            Picture wybrane = biblioteka.Pictures[1];
            App.Obrazek = new PojedynczeZdjecie { Zdjecie = wybrane.GetImage(), Nazwa = wybrane.Name, Zrudlo = "Galeria" };
            glowna.AktualizujNotatke(App.Obrazek);

            Assert.Equal(new[] { "b.jpg" }, glowna.ListaNotatek.Single().ZdjeciaZApadatu);
            // A picture picked from the gallery is not copied into storage; the zdjecia folder is
            // not even created.
            using (var iso = Magazyn()) Assert.False(iso.DirectoryExists("zdjecia"));

            // A note with no file yet is saved with its picture.
            glowna.AktualnieWybranaNotatka = new Notatka { Tresc = "nowa", DataUtworzenia = new DateTime(2026, 1, 2, 3, 4, 5) };
            // Updating a note that has no file yet saves it, and it appears in the list with the
            // picture.
            glowna.AktualizujNotatke(App.Obrazek);
            Assert.Equal(new[] { "b.jpg" }, glowna.ListaNotatek.Single(n => n.Tresc == "nowa").ZdjeciaZApadatu);
        }
    }
}
