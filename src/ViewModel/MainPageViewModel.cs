/*
 * Holds the notes read from the notatki folder in isolated storage, the merged set of their tags
 * and two filtered lists for tag and word search, and writes, deletes and updates single note
 * files. Every write path acts on AktualnieWybranaNotatka, and attaching a photo or recording
 * saves that note and then reloads all notes through WczytajNotatki. Loading fills the lists
 * through write-only setters that append and raise change notifications. Camera photos go where
 * the Przechowywanie setting says.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using Notatki.Model;
using System.Windows.Media.Imaging;
using Microsoft.Xna.Framework.Media;

namespace Notatki.ViewModel
{
   public class MainPageViewModel : ViewModelBazowa
   {
       //wszystkie notatki
       private List<Model.Notatka> _listaNotatek = new List<Notatka>();
       public List<Notatka> ListaNotatek
       {
           get
           {
               return _listaNotatek;
           }
       }
       //notatki posegregowane po tagu
       private List<Model.Notatka> _listaNotatekPoTagu = new List<Notatka>();
       public List<Notatka> ListaNotatekPoTagu
       {
           get
           {
               return _listaNotatekPoTagu;
           }
       }

       //lista notatek, posegregowana po słowie, czyli to wyniki wyszukiwania
       private List<Model.Notatka> _listaNotatekPoSlowie = new List<Notatka>();
       public List<Notatka> ListaNotatekPoSlowie
       {
           get
           {
               return _listaNotatekPoSlowie;
           }
           set
           {
               // The old list is emptied before the new one replaces it, so any code still holding
               // the previous reference sees an empty list.
               _listaNotatekPoSlowie.Clear();
               _listaNotatekPoSlowie = value;
               NotifyPropertyChanged("ListaNotatekPoSlowie");
           }
       }
       //wszystkie istniejące tagi w notatkach
      private List<string> _listaTagow = new List<string>();
       public List<string> ListaTagow
       {
           get
           {
               return _listaTagow;
           }
           set
           {
             
               // Merges rather than replaces: each incoming tag is added only if no equal string
               // is present, so existing {"a"} plus {"a","b","b"} yields {"a","b"}; an empty list
               // changes nothing, and only WczytajNotatki clears the tags.
               if (value.Count > 0)
               {
                   foreach (string s in value)
                   {
                       List<string> dodane = _listaTagow.Where(tag => tag == s).ToList();
                       if (dodane.Count == 0)
                       {
                           _listaTagow.Add(s);
                       }
                   }
               }
           }
       }
       //lista notatek odczytywana z plików
       public Notatka Notatka
       {
           set
           {
               // Write-only: each assignment appends one note and raises the notification for
               // ListaNotatek, which is how WczytajNotatki builds the list.
               _listaNotatek.Add(value);
               NotifyPropertyChanged("ListaNotatek");
           }
       }
       //  lista notatek odczytywana z plików, ale segregowane po tagu
       public Notatka NotatkaPoTagu 
       {
           set
           {
               // Appends to the tag results and notifies ListaNotatekPoTagu; WyszukajNotatekPoTagu
               // clears the list before assigning matches here.
               _listaNotatekPoTagu.Add(value);
               NotifyPropertyChanged("ListaNotatekPoTagu");
           }

       }
      private Notatka _aktualnieWybranaNotatka;
       public Notatka AktualnieWybranaNotatka
       {
           get
           {
               return _aktualnieWybranaNotatka;
           }
           set
           { 
               _aktualnieWybranaNotatka = value;
               // Also published through App.Notatka, which the note page reads on navigation to
               // load the note in edit mode and then sets back to null.
               App.Notatka = value;
           }
       }

       // Operacje
       // usunięcie notatki
       public void UsunNotatke()
       {
           try
           {
               using (IsolatedStorageFile isoStorage = IsolatedStorageFile.GetUserStoreForApplication())
               {
                   // The file name is the note's Nazwa plus .xml inside notatki, the same path
                   // ZapiszPojedynczaNotatke writes.
                   string nazwaNotatki = "notatki\\" + _aktualnieWybranaNotatka.Nazwa +".xml";
                   isoStorage.DeleteFile(nazwaNotatki);
                   //usunięcie ewentualnych zdjęć
                   if (AktualnieWybranaNotatka.ZdjeciaZApadatu != null && AktualnieWybranaNotatka.ZdjeciaZApadatu.Count > 0)
                   {
                       foreach (string s in AktualnieWybranaNotatka.ZdjeciaZApadatu)
                       {
                           // Gallery pictures are kept in the note only by name, so they fail this
                           // check and stay in the media library; only isolated storage copies are
                           // removed.
                           if (isoStorage.FileExists(s))
                           {
                               isoStorage.DeleteFile(s);
                           }
                       }
                   }
                   //usunięcie ewentualnych nagrań
                   if (AktualnieWybranaNotatka.NagraniaAudio != null && AktualnieWybranaNotatka.NagraniaAudio.Count > 0)
                   {
                       foreach (string s in AktualnieWybranaNotatka.NagraniaAudio)
                       {
                           // Recordings are deleted without an existence check; if one is missing,
                           // the exception ends the method in the catch, after the note file is
                           // already gone and before the reload.
                           isoStorage.DeleteFile(s);
                       }
                   }
                   WczytajNotatki();
               }
           }
           catch (Exception ex)
           {
               MessageBox.Show(ex.Message);

           }
       }

      //wczytanie wszystkich notatek
      public void WczytajNotatki()
      {
          try
          {
              using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
              {
                  // When the folder does not exist yet, nothing is loaded and the current lists
                  // are left as they are.
                  if (isoFile.DirectoryExists("notatki"))
                  {
                      string[] nazwyPlikow = isoFile.GetFileNames("notatki\\");

                      // Both lists are rebuilt from the files; ListaNotatekPoTagu and
                      // ListaNotatekPoSlowie are not touched here and keep their last search
                      // results.
                      _listaNotatek.Clear();
                      _listaTagow.Clear();
                      if (nazwyPlikow.Length > 0)
                      {
                         
                          foreach (string s in nazwyPlikow)
                          {
                              string nazwa = "notatki\\" + s;
                              using (IsolatedStorageFileStream isoStream = isoFile.OpenFile(nazwa, System.IO.FileMode.Open))
                              {
                                  XmlSerializer serializer = new XmlSerializer(typeof(Notatka));
                                  // A file that fails to deserialize is reported and skipped; the
                                  // later files are still loaded.
                                  try
                                  {
                                      Notatka notatka = (Notatka)serializer.Deserialize(isoStream);
                                      // Assigning to Notatka appends this note; assigning to
                                      // ListaTagow merges its tags into the set.
                                      Notatka = notatka;
                                      ListaTagow = notatka.Tag;
                                  }
                                  catch (Exception ex)
                                  {
                                      MessageBox.Show(ex.Message);
                                  }

                              }
                          }
                      }
                  }
              }
          }
          catch (Exception ex)
          {
              MessageBox.Show(ex.Message);
          }
      }
    //sprawdzenie, czy są zapisane ustawienia, jeżeli ich nie ma, to wczytanie domyślnych
      internal void SprawdzUstawienia()
      {
          UstawieniaViewModel ustawienia = new UstawieniaViewModel();
          // Defaults are written only when the settings store holds no keys at all; existing
          // settings, even without Przechowywanie, are kept.
          if (!ustawienia.IstniejaUstawienia)
          {
              ustawienia.WczytajDomyslneUstawienia();
          }
      }
      //metoda zapisująca nową notatkę
      public void ZapiszPojedynczaNotatke()
      {
         try
          {
              XmlWriterSettings ustawienia = new XmlWriterSettings();
              ustawienia.Indent = true;
              using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
              {

                  // Must match the path UsunNotatke deletes; a note with no file yet has nothing to
                  // delete.
                  string nazwa = "notatki\\" + AktualnieWybranaNotatka.Nazwa + ".xml";
                  if (isoFile.FileExists(nazwa))
                  {
                      // Any existing file for this note is deleted and then written again in full
                      // from AktualnieWybranaNotatka.
                      isoFile.DeleteFile(nazwa);
                  }
                  using (IsolatedStorageFileStream isoStream = isoFile.CreateFile(nazwa))
                  {
                      XmlSerializer serializer = new XmlSerializer(typeof(Notatka));
                      using (XmlWriter xmlWriter = XmlWriter.Create(isoStream, ustawienia))
                      {
                          serializer.Serialize(xmlWriter, AktualnieWybranaNotatka);        
                      }
                  }
              }
          }
          catch (Exception ex)
          {
             
              MessageBox.Show("zzapis: " + ex.Message);
          }
      }
      //Wyszukiwanie po tagu
      public void WyszukajNotatekPoTagu(string tag)
      {
          ListaNotatekPoTagu.Clear();
          foreach(Notatka nota in _listaNotatek)
          {
              // Tags match by exact, case-sensitive equality, so searching "praca" does not find a
              // note tagged "Praca".
              List<String> po = nota.Tag.Where(t => t == tag).ToList();
              if (po.Count > 0)
              {
                  this.NotatkaPoTagu = nota;
              }
          }
      }
   
       //Wyszukiwanie po słowie
      public void WyszukajNotatekPoSlowie(string slowo)
      {
          // string.Contains is ordinal and case-sensitive, so "kot" matches "Kotek kot" but not
          // "Kotek"; the result replaces the previous list through the setter, which empties it
          // first.
          ListaNotatekPoSlowie = ListaNotatek.Where(notatka => notatka.Tresc.Contains(slowo)).ToList();

      }
      //Metoda aktualizajca notatkę w przypadku dodania/usunięcia zdjęcia lub nagrania
      public void AktualizujNotatke(object _zmiana)
      {
         //zdjęcie
          if (_zmiana is PojedynczeZdjecie)
          {
              AktualizacjaZdjec( _zmiana as PojedynczeZdjecie);
          }
          //nagranie
          if(_zmiana is List<Model.NagranieInfo>)
          {
              // For recordings only the type is checked; the list written is App.ListaNagran, not
              // the object passed in.
              AktualizujNagrania(App.ListaNagran);
          }
          // Both branches, and an argument of neither type, end by reloading every note from
          // storage.
          WczytajNotatki();
      
      }

      private void AktualizujNagrania(List<NagranieInfo> _listaNagran)
      {
          try
          {
              
              using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
              {
                  if (!isoFile.DirectoryExists("nagrania"))
                  {
                      isoFile.CreateDirectory("nagrania");
                  }
                  string nazwaNagrania;
                  foreach (NagranieInfo ng in _listaNagran)
                  {
                      // Size and duration are copied from every recording in turn, so with two
                      // recordings the note ends with the second one's values.
                      AktualnieWybranaNotatka.Wielkosc = ng.Wielkosc;
                      AktualnieWybranaNotatka.CzasTrwania = ng.CzasTrwania;
                      nazwaNagrania = "nagrania\\" + ng.Nazwa + ".wav";
                      // Recordings whose file already exists are skipped: neither is the path
                      // added to the note nor are the bytes written, so repeating the same list
                      // adds nothing.
                      if (!isoFile.FileExists(nazwaNagrania))
                      {
                          AktualnieWybranaNotatka.NagraniaAudio.Add(nazwaNagrania);
                          using (IsolatedStorageFileStream isoStream = isoFile.CreateFile(nazwaNagrania))
                          {
                              isoStream.Write(ng.Nagranie.ToArray(), 0, ng.Nagranie.ToArray().Length);
                          }
                      }
                  }

              }
              ZapiszPojedynczaNotatke();
          }
          catch (Exception ex)
          {
              MessageBox.Show(ex.Message);
          }
          
      }

      private void AktualizacjaZdjec(PojedynczeZdjecie _pojedynczeZdjecie)
      {
          try
          {
              string nazwaZdjecia = string.Empty;
              using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
              {
                  // Only camera photos are copied somewhere; any other Zrudlo, such as "Galeria"
                  // from the gallery page, records just the picture's name.
                  if (_pojedynczeZdjecie.Zrudlo == "Aparat")
                  {
                      nazwaZdjecia = "zdjecia\\" + _pojedynczeZdjecie.Nazwa;
                      // The Przechowywanie setting picks the target; a value other than the two
                      // cases adds nothing to the note.
                      switch (UstawieniaViewModel.PobierzUstawienie("Przechowywanie"))
                      {
                          case "IsolatedStorage":
                              if (!isoFile.DirectoryExists("zdjecia"))
                              {
                                  isoFile.CreateDirectory("zdjecia");
                              }

                              AktualnieWybranaNotatka.ZdjeciaZApadatu.Add(nazwaZdjecia);
                              using (IsolatedStorageFileStream isoStream = isoFile.CreateFile(nazwaZdjecia))
                              {
                                  BitmapImage bb = new BitmapImage();
                                  bb.SetSource(_pojedynczeZdjecie.Zdjecie);
                                  WriteableBitmap zapisywaneZdjecie = new WriteableBitmap(bb);
                                  // Decodes the photo stream and re-encodes it as JPEG at its full
                                  // pixel size, orientation 0 and quality 85.
                                  zapisywaneZdjecie.SaveJpeg(isoStream, zapisywaneZdjecie.PixelWidth, zapisywaneZdjecie.PixelHeight, 0, 85);
                              }
                              break;
                          case "Galeria":
                              // Replaces the zdjecia path set above with the bare name, because
                              // the copy goes to the phone's media library rather than isolated
                              // storage.
                              nazwaZdjecia = _pojedynczeZdjecie.Nazwa;
                              AktualnieWybranaNotatka.ZdjeciaZApadatu.Add(nazwaZdjecia);
                              MediaLibrary media = new MediaLibrary();
                              media.SavePicture(nazwaZdjecia, _pojedynczeZdjecie.Zdjecie);
                              break;
                      }
                      
                  }
                  else
                  {
                      nazwaZdjecia = _pojedynczeZdjecie.Nazwa;
                      AktualnieWybranaNotatka.ZdjeciaZApadatu.Add(nazwaZdjecia);
                     
                  }
              }
              // Saved even when no path was added, rewriting the note file unchanged in that case.
              ZapiszPojedynczaNotatke();
          }
          catch (Exception ex)
          {
              MessageBox.Show("Zapis zdjęcia" + ex.Message);
          }
      }
   }
}
