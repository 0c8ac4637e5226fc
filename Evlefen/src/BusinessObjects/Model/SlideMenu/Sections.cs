/*
 * Plain menu section holding an icon, a name and a list of SubSections; each SubSections item ties
 * a menu label to a target Type and a parameter object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Evlefen.BusinessObjects.Model.SlideMenu
{
    public class Sections : INotifyPropertyChanged
    {
        public string CategoryImageSource { set; get; }

        public string SectionName { set; get; }

        public List<SubSections> SubSections { set; get; }

        /// <summary>
        /// Starts true, and the setter raises PropertyChanged only when the value actually changes.
        /// </summary>
        private bool _expanded = true;

        public event PropertyChangedEventHandler PropertyChanged;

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
                    OnPropertyChanged();
                }
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class SubSections
    {
        public string ItemName { set; get; }

        /// <summary>
        /// TargetType holds a System.Type and Parameters holds any object, so code reading them
        /// must cast to the type it needs.
        /// </summary>
        public Type TargetType { set; get; }

        public object Parameters { set; get; }
    }
}
