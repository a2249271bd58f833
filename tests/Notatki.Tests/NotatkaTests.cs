using Notatki.Model;
using Xunit;

namespace Notatki.Tests
{
    public class NotatkaTests
    {
        [Fact]
        public void TagZaczynajacyNotatkeKonczySieNaSpacji()
        {
            Notatka notatka = new Notatka { Tresc = "#zakupy mleko #dom" };

            Assert.Equal(new[] { "zakupy", "dom" }, notatka.Tag);
        }
    }
}
