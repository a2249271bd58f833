using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using Notatki;
using Xunit;

// The app keeps static state (App's statics, the settings, the store), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Notatki.Tests
{
    /// <summary>
    /// Each test starts on a clean store, media library, settings and App statics, with the App
    /// created as the phone creates it.
    /// </summary>
    public abstract class TestBazowy
    {
        protected TestBazowy()
        {
            foreach (string folder in new[] { IsolatedStorageFile.Folder, MediaLibrary.Folder })
            {
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            IsolatedStorageSettings.ApplicationSettings.Clear();
            App.Notatka = null;
            App.ListaNagran = null;
            App.Obrazek = null;
            App.Deaktywacja = false;
            new App();
        }

        protected static IsolatedStorageFile Magazyn()
        {
            return IsolatedStorageFile.GetUserStoreForApplication();
        }
    }
}
