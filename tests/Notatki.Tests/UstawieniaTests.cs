/*
 * Checks the storage setting: SprawdzUstawienia writes the default "IsolatedStorage" on the first
 * check, and a later check keeps the "Galeria" chosen in between.
 */
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class UstawieniaTests : TestBazowy
    {
        [Fact]
        public void DomyslnePrzechowywanieTylkoZaPierwszymRazem()
        {
            MainPageViewModel glowna = new MainPageViewModel();
            UstawieniaViewModel ustawienia = new UstawieniaViewModel();

            glowna.SprawdzUstawienia();
            Assert.Equal("IsolatedStorage", UstawieniaViewModel.PobierzUstawienie("Przechowywanie"));
            ustawienia.UstawPrzechowywanie("Galeria");
            glowna.SprawdzUstawienia();
            Assert.Equal("Galeria", UstawieniaViewModel.PobierzUstawienie("Przechowywanie"));
            // Setting the name "Karta" is expected to read back as "IsolatedStorage", not as the
            // name given.
            ustawienia.UstawPrzechowywanie("Karta");
            Assert.Equal("IsolatedStorage", UstawieniaViewModel.PobierzUstawienie("Przechowywanie"));
        }
    }
}
