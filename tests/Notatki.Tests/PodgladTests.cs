using Notatki.Model;
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class PodgladTests : TestBazowy
    {
        [Fact]
        public void UsuniecieOstatniegoNagraniaCzysciListe()
        {
            // As Podglad.OnNavigatedTo, then the delete image's handler.
            PodgladViewModel podglad = new PodgladViewModel();
            podglad.Notatka = NowaNotatka("z nagraniem", Klip("a"));
            podglad.Wypelnij();

            podglad.UsunNagranie(podglad.Nagrania[0]);
            podglad.Wypelnij();

            Assert.Empty(podglad.Nagrania);
            Assert.Empty(podglad.Notatka.NagraniaAudio);
            using (var iso = Magazyn()) Assert.False(iso.FileExists("nagrania\\a.wav"));
            Assert.Empty(Notatki()[0].NagraniaAudio);
        }
    }
}
