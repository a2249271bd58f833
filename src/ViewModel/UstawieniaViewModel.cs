/*
 * Reads and writes the app's settings in IsolatedStorageSettings.ApplicationSettings, where the
 * only key handled here is Przechowywanie, the storage place for camera photos. Instances and the
 * static lookup use the same application-wide settings object, so a value written through one is
 * read by the other.
 */
using System;
using System.IO.IsolatedStorage;

namespace Notatki.ViewModel
{
    public class UstawieniaViewModel
    {
        
     IsolatedStorageSettings isoSettings = IsolatedStorageSettings.ApplicationSettings;
     /// <summary>
     /// Sprawdza czy są ustawienia
     /// </summary>
     public bool IstniejaUstawienia
     {
         get
         {
             // True as soon as any key is stored, whichever key it is.
             if (isoSettings.Count == 0)
             {
                 return false;
             }
             return true;
         }
     }

     /// <summary>
     /// Pobranie zapisanego ustawienia po przekazanym argumencie
     /// </summary>
     public static string PobierzUstawienie(String nazwa)
     {
         IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
         // Looks the key up directly, so the key must already exist; otherwise the indexer throws.
         return settings[nazwa].ToString();
     }
     /// <summary>
     /// scalenie wszystkich ustawień
     /// </summary>
     public IsolatedStorageSettings PobierzWszystkieUstawienia()
     {
         IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;
         return settings;
     }
     /// <summary>
     /// wczytanie domyślnych ustawień
     /// </summary>
     public void WczytajDomyslneUstawienia()
     {
         isoSettings["Przechowywanie"] = "IsolatedStorage";
       }
     public void UstawPrzechowywanie(string miejsce)
     {
         switch (miejsce)
         {
             case "IsolatedStorage":
                 this.isoSettings["Przechowywanie"] = "IsolatedStorage";
                 break;
             case "Galeria":
                 this.isoSettings["Przechowywanie"] = "Galeria";
                 break;
             // Any value other than the two known places falls back to IsolatedStorage.
             default :
                 this.isoSettings["Przechowywanie"] = "IsolatedStorage";
                 break;
         }
     }
    }
}
