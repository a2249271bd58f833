/*
 * Checks that a recorder built after an unused one still records: two dispatcher updates between
 * Nagraj and Stop must yield exactly one clip.
 */
using Microsoft.Xna.Framework;
using Notatki.ViewModel;
using Xunit;

namespace Notatki.Tests
{
    public class RejestrujDzwiekTests : TestBazowy
    {
        [Fact]
        public void NagranieDwochBuforowPoWczesniejszejWizycie()
        {
            // An earlier visit to the recording page that recorded nothing.
            new RejestrujDzwiejViewModel();
            RejestrujDzwiejViewModel rejestrator = new RejestrujDzwiejViewModel();

            rejestrator.Nagraj();
            // Two updates are expected to give 64000 bytes, which shows as 62 KB because 64000 /
            // 1024 = 62.5.
            FrameworkDispatcher.Update();
            FrameworkDispatcher.Update();
            rejestrator.Stop();
            // A second Stop must add no second clip.
            rejestrator.Stop();

            Assert.Single(rejestrator.ListaNagran);
            Assert.Equal(64000, rejestrator.ListaNagran[0].Nagranie.Length);
            Assert.Equal("00:02 = 62 KB", rejestrator.ListaNagran[0].PamiecCzas);
        }
    }
}
