/*
 * Checks how App keeps recordings across a deactivate and activate cycle of
 * PhoneApplicationService. A recording list held in App.ListaNagran must come back whole, byte for
 * byte, and leave no files behind in the store's temp folder. An activation that finds an empty
 * temp folder must leave App's state as it was.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Phone.Shell;
using Notatki.Model;
using Xunit;

namespace Notatki.Tests
{
    public class AppTests : TestBazowy
    {
        [Fact]
        public void NagraniaWracajaPoDeaktywacji()
        {
            List<NagranieInfo> klipy = new List<NagranieInfo> { Klip("12-14-2026 10.00.00", 3), Klip("12-14-2026 10.01.00", 1) };
            App.ListaNagran = klipy;

            PhoneApplicationService.Current.RaiseDeactivated();
            // Cleared so that the recordings asserted below can only come from activation, not
            // from the list set above.
            App.ListaNagran = null;
            PhoneApplicationService.Current.RaiseActivated();

            Assert.True(App.Deaktywacja);
            Assert.Equal(2, App.ListaNagran.Count);
            for (int i = 0; i < klipy.Count; i++)
            {
                Assert.Equal(klipy[i].Nazwa, App.ListaNagran[i].Nazwa);
                Assert.Equal(klipy[i].Wielkosc, App.ListaNagran[i].Wielkosc);
                Assert.Equal(klipy[i].CzasTrwania, App.ListaNagran[i].CzasTrwania);
                Assert.Equal(klipy[i].Nagranie.ToArray(), App.ListaNagran[i].Nagranie.ToArray());
            }
            // After reading the recordings back, temp holds no files.
            using (var iso = Magazyn()) Assert.Empty(iso.GetFileNames("temp\\"));
        }

        [Fact]
        public void PustyTempNiczegoNieZmienia()
        {
            // The folder exists but holds no recording files, so activation has nothing to
            // restore.
            using (var iso = Magazyn()) iso.CreateDirectory("temp");

            PhoneApplicationService.Current.RaiseActivated();

            Assert.Null(App.ListaNagran);
            Assert.False(App.Deaktywacja);
        }
    }
}
