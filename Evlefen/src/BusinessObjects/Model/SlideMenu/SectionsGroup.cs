/*
 * Menu group that is itself an observable collection of SubSections, with an icon, a title and an
 * expanded flag. Toggling Expanded raises a change only for StateIcon, which returns the down
 * arrow when the group is collapsed and the up arrow when it is expanded.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evlefen.BusinessObjects.Model.SlideMenu
{
    public class SectionsGroup : ObservableCollection<SubSections>, INotifyPropertyChanged
    {
        public string CategoryImageSource { set; get; }

        public string Title { set; get; }

        /// <summary>
        /// Defaults to false, so the constructor's Expanded assignment raises a StateIcon change
        /// only when expanded is true.
        /// </summary>
        private bool _expanded;

        public SectionsGroup(string categoryImageSource, string title, bool expanded = true)
        {
            CategoryImageSource = categoryImageSource;
            Title = title;
            Expanded = expanded;
        }

        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                if (_expanded != value)
                {
                    _expanded = value;
                    OnPropertyChanged(nameof(StateIcon));
                }
            }
        }

        public string StateIcon
        {
            get
            {
                if (!Expanded)
                {
                    return "resource://Evlefen.Images.arrow-navy-down.svg";
                }
                return "resource://Evlefen.Images.arrow-navy-up.svg";
            }
        }

        /// <summary>
        /// Hides the collection's own PropertyChanged event; StateIcon notifications are raised
        /// through this one.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
