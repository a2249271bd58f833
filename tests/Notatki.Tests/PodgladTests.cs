/*
 * Drives PodgladViewModel, the note preview. Wypelnij fills the text, photos and recordings from
 * the note set in Notatka and must be called again after the note changes. Deleting a photo or
 * recording removes its file from storage and rewrites the saved note, which the tests read back
 * through Notatki().
 */
using System.IO;
using System.Linq;
using Microsoft.Phone.Tasks;
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class PodgladTests : TestBazowy
    {
        [Fact]
        public void PodgladWypelniaTrescZdjeciaINagrania()
        {
            new MainPageViewModel().SprawdzUstawienia();
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            PodgladViewModel podglad = new PodgladViewModel();
            podglad.Notatka = NowaNotatka("", Klip("a"));

            podglad.Wypelnij();
            // A note with empty text is shown with a placeholder.
            Assert.Equal("Brak treści", podglad.Tresc);
            podglad.Notatka.Tresc = "tekst";
            // Wypelnij reads the text from the note again, so the change is shown.
            podglad.Wypelnij();

            Assert.Equal("tekst", podglad.Tresc);
            Assert.Single(podglad.Zdjecia);
            // A recording is shown by its file name, without the nagrania folder.
            Assert.Equal("a.wav", podglad.Nagrania.Single().Nazwa);
            Assert.Equal(Klip("a").Nagranie.ToArray(), podglad.Nagrania[0].Nagranie.ToArray());
        }

        [Fact]
        public void UsuniecieZdjeciaUsuwaJeZNotatki()
        {
            new MainPageViewModel().SprawdzUstawienia();
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            PodgladViewModel podglad = new PodgladViewModel();
            podglad.Notatka = NowaNotatka("ze zdjęciem");
            string sciezka = podglad.Notatka.ZdjeciaZApadatu[0];
            // A picture no longer in the gallery stands before it.
            podglad.Notatka.ZdjeciaZApadatu.Insert(0, "brak.jpg");
            podglad.Wypelnij();

            podglad.UsunZdjecie(podglad.Zdjecia[1]);

            // The missing picture stays in Zdjecia as a null entry.
            Assert.Null(podglad.Zdjecia.Single());
            // Only the missing picture's name is left in the saved note.
            Assert.Equal(new[] { "brak.jpg" }, Notatki()[0].ZdjeciaZApadatu);
            using (var iso = Magazyn()) Assert.False(iso.FileExists(sciezka));
        }

        [Fact]
        public void UsuniecieOstatniegoNagraniaCzysciListe()
        {
            // As Podglad.OnNavigatedTo, then the delete image's handler.
            PodgladViewModel podglad = new PodgladViewModel();
            podglad.Notatka = NowaNotatka("z nagraniem", Klip("a"));
            podglad.Wypelnij();

            podglad.UsunNagranie(podglad.Nagrania[0]);
            // Refilled, as the page does after a delete, so the list shows the note without the
            // recording.
            podglad.Wypelnij();

            Assert.Empty(podglad.Nagrania);
            Assert.Empty(podglad.Notatka.NagraniaAudio);
            using (var iso = Magazyn()) Assert.False(iso.FileExists("nagrania\\a.wav"));
            // The note as saved in storage has lost the recording too.
            Assert.Empty(Notatki()[0].NagraniaAudio);
        }
    }
}
