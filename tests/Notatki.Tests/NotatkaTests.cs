/*
 * Checks how Notatka takes its tags from the text and how SpaceTime formats sizes and durations.
 */
using Notatki.Model;
using Xunit;

namespace Notatki.Tests
{
    public class NotatkaTests
    {
        [Fact]
        public void TagToTekstPoHashuDoSpacji()
        {
            // A tag is the text after '#' up to the next space, listed in order, wherever it
            // stands in the text.
            Assert.Equal(new[] { "mleko", "x" }, new Notatka { Tresc = "kup #mleko teraz #x" }.Tag);
            Assert.Equal(new[] { "zakupy", "dom" }, new Notatka { Tresc = "#zakupy mleko #dom" }.Tag);
        }

        [Fact]
        public void FormatyRozmiaruICzasu()
        {
            string[] rozmiary = { "512 B", "80 KB", "12 MB", "3 GB" };
            // Five bytes over 12 MB still give "12 MB", since each division by 1024 rounds down.
            long[] bajty = { 512, 81920, 12L * 1024 * 1024 + 5, 3L * 1024 * 1024 * 1024 };
            for (int i = 0; i < bajty.Length; i++) Assert.Equal(rozmiary[i], new SpaceTime { Space = bajty[i] }.FormattedSpace);
            Assert.Equal("00:05", new SpaceTime { Time = System.TimeSpan.FromSeconds(5) }.FormattedTime);
            Assert.Equal("62:03", new SpaceTime { Time = new System.TimeSpan(1, 2, 3) }.FormattedTime);
        }
    }
}
