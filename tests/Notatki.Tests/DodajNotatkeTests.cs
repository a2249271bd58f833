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

            // As DodajNotatke.OnNavigatedTo and PrzypiszDane open a note for editing.
            DodajNotatkeViewModel edycja = new DodajNotatkeViewModel();
            edycja.DataUtworzenia = notatka.DataUtworzenia;
            edycja.TrescNotatki = notatka.Tresc;
            edycja.ZaladujZdjecia(notatka.ZdjeciaZApadatu);
            edycja.ZaladujNagrania(notatka.NagraniaAudio);
            edycja.TrybEdycji = true;
            edycja.TrescNotatki = "nowa #tag";
            edycja.ZapiszNotatke();

            Assert.Equal(notatka.DataUtworzenia, App.Notatka.DataUtworzenia);
            Assert.Equal("nowa #tag", App.Notatka.Tresc);
            Assert.Equal(new[] { "nagrania\\a.wav", "nagrania\\bb.wav" }, App.Notatka.NagraniaAudio);
            using (var iso = Magazyn())
            {
                Assert.Equal(new[] { notatka.Nazwa + ".xml" }, iso.GetFileNames("notatki\\"));
                Assert.Equal(Klip("bb").Nagranie.ToArray(), Plik("nagrania\\bb.wav"));
            }
        }

        [Fact]
        public void ZdjecieZAparatuWedlugUstawienia()
        {
            new MainPageViewModel().SprawdzUstawienia();
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            Notatka wMagazynie = NowaNotatka("w magazynie");
            new UstawieniaViewModel().UstawPrzechowywanie("Galeria");
            CameraCaptureTask.NextPhoto = new MemoryStream(Jpeg);
            Notatka wGalerii = NowaNotatka("w galerii");

            string sciezka = wMagazynie.ZdjeciaZApadatu.Single();
            Assert.StartsWith("zdjecia\\", sciezka);
            Assert.Equal(Jpeg, Plik(sciezka));
            Assert.Equal(new MediaLibrary().Pictures.Single().Name, wGalerii.ZdjeciaZApadatu.Single());
        }
    }
}
