// Stand-in of the Windows Phone 7.1 platform (Silverlight's System.Windows) for running the app's
// code off the phone. Only the members that App.xaml.cs, Model and ViewModel call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Windows.Media;
using Microsoft.Phone.Shell;

namespace System.Windows
{
    public class UIElement { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

    public class Settings { public bool EnableFrameRateCounter { get; set; } }

    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }

    public class Application
    {
        public static Application Current { get; private set; }

        /// <summary>The phone's dark theme: an opaque black background brush.</summary>
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>
        {
            { "PhoneBackgroundBrush", new SolidColorBrush(Color.FromArgb(255, 0, 0, 0)) }
        };

        public SilverlightHost Host { get; } = new SilverlightHost();

        public UIElement RootVisual { get; set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
        }

        /// <summary>
        /// Stands in for the method the SDK generates from App.xaml: creates the
        /// PhoneApplicationService and subscribes the methods that App.xaml names on it.
        /// </summary>
        protected void InitializeComponent()
        {
            XElement usluga = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "App.xaml"))
                .Descendants().First(e => e.Name.LocalName == "PhoneApplicationService");
            PhoneApplicationService service = new PhoneApplicationService();
            foreach (XAttribute atrybut in usluga.Attributes())
            {
                EventInfo zdarzenie = typeof(PhoneApplicationService).GetEvent(atrybut.Name.LocalName);
                if (zdarzenie == null) continue;
                MethodInfo metoda = GetType().GetMethod(atrybut.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                zdarzenie.AddEventHandler(service, Delegate.CreateDelegate(zdarzenie.EventHandlerType, this, metoda));
            }
        }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { None, OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            Console.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Controls { }
namespace System.Windows.Documents { }
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}

namespace System.Windows.Threading
{
    /// <summary>There is no message loop off the phone, so a started timer never ticks.</summary>
    public class DispatcherTimer
    {
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;
        public void Start() { }
    }
}
