/*
 * Holds the application-wide static state that pages use to hand data to each other, such as the
 * open note, a tapped photo and the recordings list, and keeps that recordings list across
 * deactivation. Application_Deactivated writes each NagranieInfo in ListaNagran to its own file in
 * the isolated-storage "temp" folder. Application_Activated reads those files back into a new
 * ListaNagran, deletes them and raises the Deaktywacja flag so the recording page knows to rebind
 * its list. Both handlers walk the same reflected list of DataMember properties and act on the
 * same four property names, so values are read in the order they were written. The constructor
 * also builds the root frame, which becomes the visual root after the first navigation.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Reflection;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Windows.Markup;
using Microsoft.Phone.Shell;
using Notatki.Model;


namespace Notatki
{
    public partial class App : Application
    {
        #region Zmienne
        /// <summary>
        /// Backs Deaktywacja. It is set to true only after Application_Activated has restored at
        /// least one file, and the recording page clears it once it has rebound its list.
        /// </summary>
        private static bool deaktywacja = false;
       
        #endregion

        #region Własciwości

        public static PojedynczeZdjecie Obrazek { get; set;}
        /// <summary>
        /// Recordings shared between the recording page and the deactivation handlers; when it is
        /// null or empty, Application_Deactivated writes nothing.
        /// </summary>
        public static List<NagranieInfo> ListaNagran { get; set; }
        /// <summary>
        /// Set by the preview page's edit button and read, then cleared, by that page's
        /// OnNavigatedTo; null means no new note was handed over.
        /// </summary>
        public static Notatka Notatka { get; set; }
        public static ImageSource ImageSource { get; set; }
        public static bool Deaktywacja { get { return deaktywacja; } set { deaktywacja = value; } }
        public PhoneApplicationFrame RootFrame { get; private set; }

        #endregion
        /// <summary>
        /// Properties of NagranieInfo that carry DataMemberAttribute. Both lifecycle handlers
        /// rebuild this list in the same way before use, so writing and reading visit the same
        /// properties.
        /// </summary>
        private List<PropertyInfo> serializableProperties = new List<PropertyInfo>();
        #region konstruktor
        
        public App()
        {
            
            UnhandledException += Application_UnhandledException;

            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            InitializeComponent();

            // Creates the root frame; the guard inside makes any second call do nothing.
            InitializePhoneApplication();
        }
        #endregion

                
        #region Cykl życia aplikacji
        // Kod do wykonania podczas uruchamiania aplikacji (na przykład w wyniku wybrania opcji Szybki dostęp lub Uruchom)
        // Ten kod nie będzie wykonywany podczas ponownego aktywowania aplikacji
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }




        /// <summary>
        /// Restores clips saved by Application_Deactivated from the "temp" folder, one NagranieInfo
        /// per file. With no folder, or no files in it, nothing changes.
        /// </summary>
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {

                // The folder is created by Application_Deactivated. Without it nothing is
                // restored, and ListaNagran and Deaktywacja keep their values.
                if (isf.DirectoryExists("temp"))
                {
                    //W temp sa pliki z nagraniami
                    string[] pliki = isf.GetFileNames("temp\\");
                    // An empty folder, as left after an earlier restore deleted every file, also
                    // leaves ListaNagran and Deaktywacja untouched.
                    if (pliki.Length == 0)
                    {
                        return;
                    }
                    #region deserializuj


                    NagranieInfo info = new NagranieInfo();
                    // Uses the same DataMember filter as Application_Deactivated, so properties
                    // are visited in the order in which their values were written.
                    serializableProperties = info.GetType().GetProperties()
                            .Where(property => property.GetCustomAttributes(true)
                                .Where(x => x is DataMemberAttribute).Count() > 0).ToList();

                    // A fresh list replaces any earlier one, so restored clips are not added to
                    // old entries.
                    ListaNagran = new List<NagranieInfo>();
                    //deserializuj wszytskie pliki jeden po drugim
                    foreach (string s in pliki)
                    {
                        //scieżka do pliku
                        string path = "temp\\" + s;

                        //strumiien wczytania danych z pliku 
                        using (var stream = new IsolatedStorageFileStream(path,FileMode.Open, isf))
                        {

                            // One file holds one clip: length-prefixed strings for Nazwa, Wielkosc
                            // and CzasTrwania, and the raw bytes of Nagranie, in property order.
                            BinaryReader reader = new BinaryReader(stream);
                            //tworzhnie obiektu NagranieInfo ktorego potem wypelnimy
                            object o = Activator.CreateInstance(info.GetType());
                            //wszystkie propertisy obiektu NagranieInfo
                            foreach (PropertyInfo property in serializableProperties)
                            {
                                //jeżeli propertis ma nazwę Nazwa to wartość przypisz do wlasciwosci Nazwa
                                if (property.Name == "Nazwa")
                                    property.SetValue(o, reader.ReadString(), null);

                                if (property.Name == "Wielkosc")
                                    property.SetValue(o, reader.ReadString(), null);

                                if (property.Name == "CzasTrwania")
                                    property.SetValue(o, reader.ReadString(), null);

                                if (property.Name == "Nagranie")
                                {
                                    // The audio bytes were written with no length prefix, so the
                                    // whole file length is requested, and ReadBytes stops at the
                                    // end of the stream. For a 1000-byte file whose strings took
                                    // 40 bytes, 960 bytes come back.
                                    int length = Convert.ToInt32(reader.BaseStream.Length);

                                    MemoryStream ms = new MemoryStream(reader.ReadBytes(length));
                                    property.SetValue(o, ms, null);
                                }
                        
                            }
                            // Activator built an instance of NagranieInfo's own type, so this cast
                            // does not yield null.
                            ListaNagran.Add(o as NagranieInfo);

                        }
                        // Each file is deleted once read, so a later activation does not restore
                        // the same clips a second time.
                        isf.DeleteFile(path);
                       
                    }

                    // Tells the recording page, in its OnNavigatedTo, to rebind its list to the
                    // restored ListaNagran.
                    Deaktywacja = true;
                    #endregion
                  
                }
                else
                {
                    return;
                }
            }
        } 
       

       
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            // With no recordings nothing is saved, and the temp folder is not created.
            if (ListaNagran == null)
            {
                return;
            }
            if (ListaNagran.Count == 0)
            {
                return;
            }
            NagranieInfo info = new NagranieInfo();
            serializableProperties = info.GetType().GetProperties()
                .Where(property => property.GetCustomAttributes(true)
                    .Where(x => x is DataMemberAttribute).Count() > 0).ToList();


            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isf.DirectoryExists("temp"))
                {
                    isf.CreateDirectory("temp");
                }


                for (int i = 0; i < ListaNagran.Count; i++)
                {
                         
                    // Files are named by list index, so three clips give 0.dat, 1.dat and 2.dat;
                    // CreateFile replaces any file that already has that name.
                    string path = "temp\\" + i + ".dat";
                    using (var writeStream = isf.CreateFile(path))
                    {
                        BinaryWriter writer = new BinaryWriter(writeStream);
                        foreach (PropertyInfo property in serializableProperties)
                        {
                            // Values are read by reflection from the current clip. Only the four
                            // names below are written, and any other DataMember property is
                            // skipped on both sides.
                            var x = property.GetValue(ListaNagran[i], null);
                            if (property.Name == "Nazwa")
                                writer.Write(x.ToString());
                            if (property.Name == "Wielkosc")
                                writer.Write(x.ToString());
                            if (property.Name == "CzasTrwania")
                                writer.Write(x.ToString());
                            if (property.Name == "Nagranie")
                            {
                                // ToArray copies the whole buffer regardless of the stream
                                // position. Write(byte[]) adds no length prefix, which is why the
                                // reader takes everything left in the file.
                                MemoryStream ms = (MemoryStream)x;
                                writer.Write(ms.ToArray());
                            }

                        }
                            
                    }

                }              
            }
        }

        

        // Kod do wykonania podczas zamykania aplikacji (na przykład w wyniku naciśnięcia przez użytkownika przycisku Wstecz)
        // Ten kod nie będzie wykonywany podczas deaktywacji aplikacji
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }
        #endregion 
        #region Obsługa błędów

        /// <summary>
        /// Breaks into the debugger only when one is attached; otherwise this handler does nothing.
        /// </summary>
        private void RootFrame_NavigationFailed(object sender, System.Windows.Navigation.NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        /// <summary>
        /// Breaks into an attached debugger; e.Handled is never set here.
        /// </summary>
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }
        #endregion

        #region Inicjowanie aplikacji telefonu
        /// <summary>
        /// Guards InitializePhoneApplication so the frame and its handlers are set up only once.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
            {
                return;
            }

            RootFrame = new PhoneApplicationFrame();

            // RootVisual is assigned in this Navigated handler, so the frame becomes the visual
            // root only after its first page has loaded.
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

                       

            phoneApplicationInitialized = true;
        }

        // Wykonaj tutaj wszelkie dodatkowe inicjalizacje aplikacji, takie jak dodawanie procedury obsługi zdarzeń dla obiektu RootFrame
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
            {
                RootVisual = RootFrame;
            }

            // Detaching the handler makes it run for the first navigation only.
            RootFrame.Navigated -= CompleteInitializePhoneApplication;

        }
        #endregion
    }
}
