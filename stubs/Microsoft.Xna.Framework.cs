// Stand-in of the Windows Phone 7.1 platform (XNA audio and media) for running the app's code off
// the phone. The microphone generates a tone; the media library is a folder on disk.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Audio;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// Unlike the phone, where events of the microphone and sound effects are raised only when
    /// FrameworkDispatcher.Update is called, this stub raises nothing on its own: BufferReady fires
    /// only from this call.
    /// </summary>
    public static class FrameworkDispatcher
    {
        /// <summary>Delivers the microphone's pending buffer, as the phone's dispatcher does.</summary>
        public static void Update()
        {
            Microphone.Default.Dostarcz();
        }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public enum MicrophoneState { Started, Stopped }

    public enum AudioChannels { Mono = 1, Stereo = 2 }

    public enum SoundState { Playing, Paused, Stopped }

    /// <summary>16 kHz, 16-bit mono.</summary>
    public sealed class Microphone
    {
        public static Microphone Default { get; } = new Microphone();

        private long probka;

        public int SampleRate { get { return 16000; } }
        public TimeSpan BufferDuration { get; set; } = TimeSpan.FromSeconds(1);
        public MicrophoneState State { get; private set; } = MicrophoneState.Stopped;
        public event EventHandler<EventArgs> BufferReady;

        public int GetSampleSizeInBytes(TimeSpan duration)
        {
            return (int)(duration.TotalSeconds * SampleRate) * 2;
        }

        public TimeSpan GetSampleDuration(int sizeInBytes)
        {
            return TimeSpan.FromSeconds(sizeInBytes / 2.0 / SampleRate);
        }

        /// <summary>Fills the buffer with a 440 Hz tone that goes on from the last call.</summary>
        public int GetData(byte[] buffer)
        {
            for (int i = 0; i + 1 < buffer.Length; i += 2, probka++)
            {
                short wartosc = (short)(8000 * Math.Sin(2 * Math.PI * 440 * probka / SampleRate));
                buffer[i] = (byte)wartosc;
                buffer[i + 1] = (byte)(wartosc >> 8);
            }
            return buffer.Length;
        }

        public void Start() { State = MicrophoneState.Started; }

        public void Stop() { State = MicrophoneState.Stopped; }

        internal void Dostarcz()
        {
            // Fires BufferReady on every Update while started, however little time has passed; on
            // the phone it fires once a buffer of BufferDuration has been recorded.
            if (State == MicrophoneState.Started) BufferReady?.Invoke(this, EventArgs.Empty);
        }
    }

    public class SoundEffectInstance
    {
        public SoundState State { get; protected set; } = SoundState.Stopped;
        public void Play() { State = SoundState.Playing; }
        public void Stop() { State = SoundState.Stopped; }
    }

    /// <summary>Takes the submitted PCM; nothing is heard off the phone.</summary>
    public class DynamicSoundEffectInstance : SoundEffectInstance
    {
        public DynamicSoundEffectInstance(int sampleRate, AudioChannels channels) { }

        public void SubmitBuffer(byte[] buffer) { }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public sealed class Picture
    {
        private readonly string plik;
        internal Picture(string plik) { this.plik = plik; }
        public string Name { get { return Path.GetFileName(plik); } }
        public Stream GetImage() { return File.OpenRead(plik); }
    }

    public sealed class PictureCollection : IEnumerable<Picture>
    {
        private readonly List<Picture> zdjecia;
        internal PictureCollection(List<Picture> zdjecia) { this.zdjecia = zdjecia; }
        public Picture this[int index] { get { return zdjecia[index]; } }
        public IEnumerator<Picture> GetEnumerator() { return zdjecia.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public sealed class MediaLibrary : IDisposable
    {
        /// <summary>The folder on disk that holds the phone's pictures.</summary>
        public static string Folder { get; } = Path.Combine(AppContext.BaseDirectory, "MediaLibrary");

        public PictureCollection Pictures
        {
            get
            {
                Directory.CreateDirectory(Folder);
                return new PictureCollection(Directory.GetFiles(Folder).OrderBy(p => p, StringComparer.Ordinal)
                    .Select(p => new Picture(p)).ToList());
            }
        }

        public Picture SavePicture(string name, Stream source)
        {
            Directory.CreateDirectory(Folder);
            string plik = Path.Combine(Folder, name);
            using (FileStream zapis = File.Create(plik)) source.CopyTo(zapis);
            return new Picture(plik);
        }

        public void Dispose() { }
    }
}
