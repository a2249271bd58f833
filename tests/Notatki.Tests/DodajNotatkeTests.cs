/*
 * Drives DodajNotatkeViewModel as the add-note page does. One test opens a saved note for editing
 * and saves it, expecting the same creation date, the same single note file, rewritten recordings
 * and only the gallery pictures that still exist. The other test adds a camera photo under each
 * storage setting: first kept in isolated storage under zdjecia, then saved to the media library.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Media;
using Notatki.Model;
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class DodajNotatkeTests : TestBazowy
    {
        [Fact]
        public void EdycjaZachowujeDateJedenPlikINagrania()
        {
            Notatka notatka = NowaNotatka("stara", Klip("a"), Klip("bb"));
            // A gallery picture with a short name, and one no longer in the gallery.
            new MediaLibrary().SavePicture("a.jpg", new MemoryStream(Jpeg));
            notatka.ZdjeciaZApadatu = new List<string> { "a.jpg", "brak.jpg" };

            // As DodajNotatke.OnNavigatedTo and PrzypiszDane open a note for editing.
            DodajNotatkeViewModel edycja = new DodajNotatkeViewModel();
            edycja.DataUtworzenia = notatka.DataUtworzenia;
            edycja.TrescNotatki = notatka.Tresc;
            edycja.ZaladujZdjecia(notatka.ZdjeciaZApadatu);
            edycja.ZaladujNagrania(notatka.NagraniaAudio);
            // Only "a.jpg" is found in the gallery, so "brak.jpg" gets no thumbnail.
            Assert.Single(edycja.Miniaturki);
            edycja.TrybEdycji = true;
            edycja.TrescNotatki = "nowa #tag";
            edycja.ZapiszNotatke();

            Assert.Equal(notatka.DataUtworzenia, App.Notatka.DataUtworzenia);
            Assert.Equal("nowa #tag", App.Notatka.Tresc);
            Assert.Equal(new[] { "nagrania\\a.wav", "nagrania\\bb.wav" }, App.Notatka.NagraniaAudio);
            // The picture missing from the gallery is dropped from the saved note.
            Assert.Equal(new[] { "a.jpg" }, App.Notatka.ZdjeciaZApadatu);
            using (var iso = Magazyn())
            {
                // With the creation date unchanged, saving replaces the note's file instead of
                // adding a second one.
                Assert.Equal(new[] { notatka.Nazwa + ".xml" }, iso.GetFileNames("notatki\\"));
                // The recording's bytes are written to storage as they were held in memory.
                Assert.Equal(Klip("bb").Nagranie.ToArray(), Plik("nagrania\\bb.wav"));
            }
        }

        [Fact]
        public void ZdjecieZAparatuWedlugUstawienia()
        {
            // Checking the settings first leaves storage as the place for camera photos, which the
            // first note relies on.
            new MainPageViewModel().SprawdzUstawienia();
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            Notatka wMagazynie = NowaNotatka("w magazynie");
            new UstawieniaViewModel().UstawPrzechowywanie("Galeria");
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            Notatka wGalerii = NowaNotatka("w galerii");

            string sciezka = wMagazynie.ZdjeciaZApadatu.Single();
            // Under the storage setting the photo is a path into the zdjecia folder.
            Assert.StartsWith("zdjecia\\", sciezka);
            Assert.Equal(Jpeg, Plik(sciezka));
            // Under the gallery setting the note keeps only the picture's name in the media
            // library, not a storage path.
            Assert.Equal(new MediaLibrary().Pictures.Single().Name, wGalerii.ZdjeciaZApadatu.Single());
        }
    }
}
