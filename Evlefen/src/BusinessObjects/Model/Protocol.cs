/*
 * Recommended protocol bound to the UI. JSON fields describe the protocol and its pills, and
 * computed properties give an icon address and a supplement-count label. Expanded is the only
 * property that raises PropertyChanged, so a list can open or fold a protocol card and redraw it.
 * Changing any other property after binding does not refresh the view.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class Protocol : INotifyPropertyChanged
    {
        [JsonProperty(PropertyName = "protocolid")]
        public string ProtocolId { set; get; }

        [JsonProperty(PropertyName = "protocolname")]
        public string ProtocolName { set; get; }

        [JsonProperty(PropertyName = "description")]
        public string Description { set; get; }

        [JsonProperty(PropertyName = "price")]
        public string Price { set; get; }

        [JsonProperty(PropertyName = "perday")]
        public string PerDay { set; get; }

        [JsonProperty(PropertyName = "perpack")]
        public string PerPack { set; get; }

        [JsonProperty(PropertyName = "showorder")]
        public string ShowOrder { set; get; }

        [JsonProperty(PropertyName = "incart")]
        public bool InCart { set; get; }

        /// <summary>
        /// Pills and Products are both lists of Pill read from different keys, and ProductsCount
        /// counts Pills only.
        /// </summary>
        [JsonProperty(PropertyName = "pills")]
        public List<Pill> Pills { set; get; }

        [JsonProperty(PropertyName = "products")]
        public List<Pill> Products { set; get; }

        [JsonProperty(PropertyName = "why_this")]
        public string TheWhy { set; get; }

        /// <summary>
        /// Builds the icon address from ProtocolId with .svg appended, so a null id leaves only
        /// .svg after the last slash.
        /// </summary>
        public string ProtocolLogo
        {
            get
            {
                return $"https://www.acme-shop.example/recommendations/custom/images/protocol_icons/{ProtocolId}.svg";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts true, so each protocol shows expanded until it is toggled.
        /// </summary>
        private bool _expanded = true;

        /// <summary>
        /// Gives "See 1 supplement" for one pill, "See 3 supplements" for three and an empty string
        /// for none; Pills must be set before this is read.
        /// </summary>
        public string ProductsCount
        {
            get
            {
                if (Pills.Count == 1)
                {
                    return $"See {Pills.Count} supplement";
                }
                if (Pills.Count > 1)
                {
                    return $"See {Pills.Count} supplements";
                }
                return "";

            }
        }

        [JsonProperty(PropertyName = "total_quantity_pills")]
        public string TotalQuantityPills { set; get; }

        public bool Expanded
        {
            get
            {
                return _expanded;
            }
            set
            {
                // The equality check skips the event when the value is unchanged.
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
}
