/*
 * Records microphone audio into memory and keeps the finished recordings for the note editor. A
 * DispatcherTimer calls FrameworkDispatcher.Update about 30 times a second, which XNA audio needs
 * in this app model for microphone events and playback to run. Nagraj starts filling the stream
 * from BufferReady, Stop turns it into a NagranieInfo and starts a fresh stream, and
 * OdtwarzajNagranie plays one back. PamiecCzas shows free storage as recordable time at
 * construction, then the current recording's length and size while recording.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using System.Linq;
using Microsoft.Xna.Framework.Audio;
using System.IO.IsolatedStorage;
using System.IO;
using Notatki.Model;

namespace Notatki.ViewModel
{
    public class RejestrujDzwiejViewModel : ViewModelBazowa
    {

        private byte[] buffer;
        private SoundEffectInstance soundInstance;
        private bool soundIsPlaying;
        private Microphone microphone = Microphone.Default;
        private MemoryStream stream = new MemoryStream();
        private SpaceTime _spaceTime = new SpaceTime();
        private String _pamiecCzas = String.Empty;
        private List<NagranieInfo> _listaNagran = new List<NagranieInfo>();

        public RejestrujDzwiejViewModel()
        {
            DispatcherTimer dt = new DispatcherTimer();
            dt.Interval = TimeSpan.FromMilliseconds(33);
            dt.Tick += new EventHandler(dt_Tick);
            dt.Start();


            // Informacje o pamieci urzadzenia
            using (IsolatedStorageFile iso = IsolatedStorageFile.GetUserStoreForApplication())
            {
                _spaceTime.Space = iso.AvailableFreeSpace;
                // GetSampleDuration takes an int, so free space above Int32.MaxValue bytes is
                // clamped before it is turned into recordable time.
                _spaceTime.Time = microphone.GetSampleDuration((int)Math.Min(_spaceTime.Space, Int32.MaxValue));

                PamiecCzas = _spaceTime.FormattedSpace + " panięci = " + _spaceTime.FormattedTime;
            }
        }

        public String PamiecCzas
        {
            get { return _pamiecCzas; }
            set 
            { 
                _pamiecCzas = value;
                NotifyPropertyChanged("PamiecCzas");
            }
        }
        public List<NagranieInfo> ListaNagran { get { return _listaNagran; } }

        void dt_Tick( object sender, EventArgs e )
        {
            try
            {
                Microsoft.Xna.Framework.FrameworkDispatcher.Update();
            }
            catch { }
            if ( soundIsPlaying && soundInstance.State != SoundState.Playing )
            {
                soundIsPlaying = false;
            }
        }

        void microphone_BufferReady( object sender, EventArgs e )
        {
            // Subscribed by Nagraj once the buffer is sized, and unsubscribed by Stop, so only the
            // recording view model takes the microphone's buffers.
            microphone.GetData( buffer );                        
            stream.Write( buffer, 0, buffer.Length );

            // stream.Length grows with each buffer, so this shows the total recorded so far, not
            // just the last chunk.
            _spaceTime.Space = stream.Length;
            _spaceTime.Time = microphone.GetSampleDuration( (int)Math.Min( _spaceTime.Space, Int32.MaxValue ) );

            PamiecCzas = _spaceTime.FormattedTime + " = "+_spaceTime.FormattedSpace;
        }

        public void Nagraj() 
        {
            // One-second buffers mean BufferReady runs about once a second, and buffer holds
            // exactly one second of samples.
            microphone.BufferDuration = TimeSpan.FromMilliseconds( 1000 );
            buffer = new byte[microphone.GetSampleSizeInBytes( microphone.BufferDuration )];
            // Resets the shared stream so a new recording starts empty.
            stream.SetLength( 0 );
            microphone.BufferReady += new EventHandler<EventArgs>( microphone_BufferReady );
            microphone.Start();          
        }

        public void Stop() 
        {
            // Does nothing unless a recording is in progress.
            if ( microphone.State == MicrophoneState.Started )
            {
                microphone.Stop();
                microphone.BufferReady -= new EventHandler<EventArgs>( microphone_BufferReady );

                NagranieInfo nagranie = new NagranieInfo();
                nagranie.Wielkosc = _spaceTime.FormattedSpace;
                nagranie.CzasTrwania = _spaceTime.FormattedTime;
                nagranie.Nagranie = stream;
                nagranie.Nazwa = DateTime.Now.ToString();
                nagranie.Nazwa = nagranie.Nazwa.Replace("/", "-");
                nagranie.Nazwa = nagranie.Nazwa.Replace(":", ".");
                
                // The stream is handed to the recording and replaced, so the next recording cannot
                // write into this one.
                stream = new MemoryStream();
                _listaNagran.Add(nagranie);

                // The list instance is unchanged, so the change is announced explicitly.
                NotifyPropertyChanged("ListaNagran");
            }
        }

        public void OdtwarzajNagranie(NagranieInfo _nagranie)
        {
            
            // The bytes are played as mono at the microphone's sample rate, the format they were
            // captured in, and the whole recording is submitted as one buffer to a new instance on
            // each call.
            DynamicSoundEffectInstance sound = new DynamicSoundEffectInstance(microphone.SampleRate,AudioChannels.Mono);
            sound.SubmitBuffer(_nagranie.Nagranie.ToArray());
            sound.Play();
        }


                
    }
}
