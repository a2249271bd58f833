/*
 * Holds one photo for the note editor: its image stream, name and source.
 */
using System;
using System.IO;

namespace Notatki.Model
{
    public class PojedynczeZdjecie
    {
        public Stream Zdjecie { get; set; }
        public String Nazwa { get; set; }
        public String Zrudlo { get; set; }
    }
}
