using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Notatki.Kontrolki
{
    /// <summary>
    /// Shows its ImageSource items one at a time: the item at SelectedItemIndex is shown, the others
    /// are hidden.
    /// </summary>
    public class CollectionFlow : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemIndexProperty =
            DependencyProperty.Register("SelectedItemIndex", typeof(int), typeof(CollectionFlow),
                new PropertyMetadata(0, ZmianaIndeksu));

        /// <summary>
        /// Index of the shown item; 0 at first.
        /// </summary>
        public int SelectedItemIndex
        {
            get { return (int)GetValue(SelectedItemIndexProperty); }
            set { SetValue(SelectedItemIndexProperty, value); }
        }

        /// <summary>
        /// The item at SelectedItemIndex, or null when the index is outside Items.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                if (SelectedItemIndex < 0 || SelectedItemIndex >= Items.Count)
                {
                    return null;
                }
                return Items[SelectedItemIndex];
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new Image() { Stretch = Stretch.Uniform };
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            Image obraz = (Image)element;
            obraz.Source = item as ImageSource;
            obraz.Visibility = Items.IndexOf(item) == SelectedItemIndex ? Visibility.Visible : Visibility.Collapsed;
        }

        // Pokazuje nowo wybrany element i ukrywa pozostałe
        private static void ZmianaIndeksu(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CollectionFlow flow = (CollectionFlow)d;
            for (int i = 0; i < flow.Items.Count; i++)
            {
                UIElement kontener = flow.ItemContainerGenerator.ContainerFromIndex(i) as UIElement;
                if (kontener != null)
                {
                    kontener.Visibility = i == flow.SelectedItemIndex ? Visibility.Visible : Visibility.Collapsed;
                }
            }
        }
    }
}
