// Stand-in of the Windows Phone 7.1 platform (Microsoft.Phone) for running the app's code off the
// phone. The camera hands over the photo that the caller put in CameraCaptureTask.NextPhoto.
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;

namespace Microsoft.Phone
{
    public static class PictureDecoder
    {
        public static WriteableBitmap DecodeJpeg(Stream source)
        {
            BitmapImage obraz = new BitmapImage();
            obraz.SetSource(source);
            return new WriteableBitmap(obraz);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; set; }
    }

    public class PhotoResult : TaskEventArgs
    {
        public Stream ChosenPhoto { get; set; }
    }

    public class CameraCaptureTask
    {
        /// <summary>The photo the next Show() takes; with none, the capture is cancelled.</summary>
        public static Stream NextPhoto { get; set; }

        public event EventHandler<PhotoResult> Completed;

        /// <summary>
        /// Completed is raised inside Show itself, before Show returns, whereas on the phone Show
        /// opens the camera and Completed comes only after the user returns to the app.
        /// </summary>
        public void Show()
        {
            PhotoResult wynik = new PhotoResult { ChosenPhoto = NextPhoto, TaskResult = NextPhoto == null ? TaskResult.Cancel : TaskResult.OK };
            NextPhoto = null;
            Completed?.Invoke(this, wynik);
        }
    }
}

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// Nothing in this stub ever raises Navigated or NavigationFailed, unlike the phone's frame,
    /// which raises them as it navigates between pages.
    /// </summary>
    public class PhoneApplicationFrame : UIElement
    {
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; private set; }

        public PhoneApplicationService() { Current = this; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>The host's side: the phone starts, closes, resumes or suspends the app.</summary>
        public void RaiseLaunching() { Launching?.Invoke(this, new LaunchingEventArgs()); }
        public void RaiseClosing() { Closing?.Invoke(this, new ClosingEventArgs()); }
        public void RaiseActivated() { Activated?.Invoke(this, new ActivatedEventArgs()); }
        public void RaiseDeactivated() { Deactivated?.Invoke(this, new DeactivatedEventArgs()); }
    }
}
