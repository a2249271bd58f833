/*
 * Base for view models that raises PropertyChanged with a given property name, doing nothing when
 * no handler is attached.
 */
using System;
using System.ComponentModel;

namespace Notatki.ViewModel
{
    public class ViewModelBazowa : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(String propertyName)
        {
            if(PropertyChanged != null)
             PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
