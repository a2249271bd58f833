using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using Microsoft.Phone.Tasks;
using Microsoft.Xna.Framework.Media;
using Notatki.Model;
using Notatki.ViewModel;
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
            CameraCaptureTask.NextPhoto = null;
            new App();
        }

        private static string ostatniZapis;

        /// <summary>A photo's bytes; the stand-in keeps them as they are.</summary>
        protected static readonly byte[] Jpeg = { 0xFF, 0xD8, 1, 2, 3, 0xFF, 0xD9 };

        protected static IsolatedStorageFile Magazyn()
        {
            return IsolatedStorageFile.GetUserStoreForApplication();
        }

        /// <summary>A clip written buffer by buffer, as the recorder writes it.</summary>
        protected static NagranieInfo Klip(string nazwa, int bufory = 1)
        {
            MemoryStream stream = new MemoryStream();
            for (int i = 0; i < bufory; i++)
            {
                byte[] buffer = new byte[32000];
                for (int j = 0; j < buffer.Length; j++) buffer[j] = (byte)(j + i + nazwa.Length);
                stream.Write(buffer, 0, buffer.Length);
            }
            return new NagranieInfo { Nazwa = nazwa, Wielkosc = bufory * 31 + " KB", CzasTrwania = "00:0" + bufory, Nagranie = stream };
        }

        /// <summary>
        /// Saves a new note as DodajNotatke does, with the camera's photo when one is put in place,
        /// and returns it as MainPage loads it. A note's file is named by the second it was made
        /// in, so a second note waits for the next second.
        /// </summary>
        protected static Notatka NowaNotatka(string tresc, params NagranieInfo[] nagrania)
        {
            while (DateTime.Now.ToString() == ostatniZapis) Thread.Sleep(20);
            DodajNotatkeViewModel dodaj = new DodajNotatkeViewModel();
            dodaj.TrescNotatki = tresc;
            if (CameraCaptureTask.NextPhoto != null) dodaj.UruchomAparat();
            if (nagrania.Length > 0) dodaj.Nagrania = nagrania.ToList();
            dodaj.ZapiszNotatke();
            ostatniZapis = DateTime.Now.ToString();
            return Notatki().Single(n => n.Tresc == tresc);
        }

        /// <summary>The bytes of a file in the store.</summary>
        protected static byte[] Plik(string sciezka)
        {
            return File.ReadAllBytes(Path.Combine(IsolatedStorageFile.Folder, sciezka.Replace('\\', '/')));
        }

        /// <summary>The stored notes, as MainPage loads them.</summary>
        protected static List<Notatka> Notatki()
        {
            MainPageViewModel glowna = new MainPageViewModel();
            glowna.WczytajNotatki();
            return glowna.ListaNotatek;
        }
    }
}
