/*
 * Holds one medication entry read from JSON by id and name, plus a selection flag the UI can
 * toggle. Setting SelectedMed raises a change notice for it and for CheckBoxImage, which is worked
 * out from that flag: while it is true the getter returns the checked resource, otherwise the
 * stored field.
 */
using System.ComponentModel;

using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Medications
{
    public class Medication : INotifyPropertyChanged
    {
        [JsonProperty(PropertyName = "medication_id")]
        public string MedicationId { get; set; }

        [JsonProperty(PropertyName = "medication_name")]
        public string MedicationName { get; set; }

        private string _CheckBoxImage = "resource://Evlefen.Images.assessment-checkbox-unchecked.svg";

        private bool _SelectedMed = false;
        public bool SelectedMed
        {
            get => _SelectedMed;
            set
            {
                // The guard stops a change notice from being raised when the same value is
                // assigned again.
                if (_SelectedMed != value)
                {
                    _SelectedMed = value;
                    OnPropertyChanged(nameof(SelectedMed));
                    OnPropertyChanged(nameof(CheckBoxImage));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string CheckBoxImage
        {
            get
            {
                if (SelectedMed)
                {
                    return "resource://Evlefen.Images.assessment-checkbox-checked.svg";
                }

                return _CheckBoxImage;
            }
            set
            {
                // While SelectedMed is true, the value stored here is kept but not returned until
                // the flag goes false.
                _CheckBoxImage = value;
                OnPropertyChanged(nameof(CheckBoxImage));
            }
        }
    }
}
