using System;

namespace Notatki.Model
{
    /// <summary>
    /// A size in bytes and a duration, with their texts for the recorder's display.
    /// </summary>
    public class SpaceTime
    {
        /// <summary>
        /// Rozmiar w bajtach
        /// </summary>
        public long Space { get; set; }
        /// <summary>
        /// Czas trwania
        /// </summary>
        public TimeSpan Time { get; set; }
        /// <summary>
        /// Minutes and seconds, two digits each, minutes not capped: 5 s gives "00:05", 1 h 2 min
        /// 3 s gives "62:03".
        /// </summary>
        public String FormattedTime
        {
            get { return String.Format( "{0:00}:{1:00}", (long)Time.TotalMinutes, Time.Seconds ); }
        }
        /// <summary>
        /// 1024-based and rounded down, in one unit: "512 B", "80 KB", "12 MB", "3 GB".
        /// </summary>
        public String FormattedSpace
        {
            get
            {
                String[] jednostki = { "B", "KB", "MB", "GB" };
                long wartosc = Space;
                int i = 0;
                while ( wartosc >= 1024 && i < jednostki.Length - 1 )
                {
                    wartosc /= 1024;
                    i++;
                }
                return wartosc + " " + jednostki[i];
            }
        }
    }
}
