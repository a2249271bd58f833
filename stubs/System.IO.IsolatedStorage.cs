// Stand-in of the Windows Phone 7.1 platform (System.IO.IsolatedStorage) for running the app's
// code off the phone: the store is a folder on disk, '\' is its path separator as on the phone,
// and the settings live for the process. These types shadow the desktop ones of the same names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageFile : IDisposable
    {
        /// <summary>The folder on disk that holds the store.</summary>
        public static string Folder { get; } = Path.Combine(AppContext.BaseDirectory, "IsolatedStorage");

        public static IsolatedStorageFile GetUserStoreForApplication()
        {
            Directory.CreateDirectory(Folder);
            return new IsolatedStorageFile();
        }

        internal static string Sciezka(string path)
        {
            return Path.Combine(Folder, path.Replace('\\', '/'));
        }

        public long AvailableFreeSpace { get { return new DriveInfo(Folder).AvailableFreeSpace; } }

        public bool DirectoryExists(string dir) { return Directory.Exists(Sciezka(dir)); }

        public void CreateDirectory(string dir) { Directory.CreateDirectory(Sciezka(dir)); }

        public bool FileExists(string path) { return File.Exists(Sciezka(path)); }

        /// <summary>Names of the files that match the pattern, e.g. all of a folder's for "notatki\\".</summary>
        public string[] GetFileNames(string searchPattern)
        {
            string sciezka = Sciezka(searchPattern);
            string wzor = Path.GetFileName(sciezka);
            string[] nazwy = Directory.GetFiles(Path.GetDirectoryName(sciezka), wzor.Length == 0 ? "*" : wzor)
                .Select(Path.GetFileName).ToArray();
            Array.Sort(nazwy, StringComparer.Ordinal);
            return nazwy;
        }

        public void DeleteFile(string file)
        {
            if (!FileExists(file)) throw new IsolatedStorageException("Unable to delete file.");
            File.Delete(Sciezka(file));
        }

        public IsolatedStorageFileStream CreateFile(string path)
        {
            return new IsolatedStorageFileStream(path, FileMode.Create, this);
        }

        public IsolatedStorageFileStream OpenFile(string path, FileMode mode)
        {
            return new IsolatedStorageFileStream(path, mode, this);
        }

        public IsolatedStorageFileStream OpenFile(string path, FileMode mode, FileAccess access)
        {
            return new IsolatedStorageFileStream(path, mode, access, this);
        }

        public void Dispose() { }
    }

    public class IsolatedStorageFileStream : FileStream
    {
        public IsolatedStorageFileStream(string path, FileMode mode, IsolatedStorageFile isf)
            : base(IsolatedStorageFile.Sciezka(path), mode) { }

        public IsolatedStorageFileStream(string path, FileMode mode, FileAccess access, IsolatedStorageFile isf)
            : base(IsolatedStorageFile.Sciezka(path), mode, access) { }
    }

    public sealed class IsolatedStorageSettings : Dictionary<string, object>
    {
        public static IsolatedStorageSettings ApplicationSettings { get; } = new IsolatedStorageSettings();
    }
}
