/*
 * One protocol of an order as a group of the order detail list: the header shows the protocol's
 * name and price, and the group holds the protocol's pills while it is expanded.
 */
using System.Collections.ObjectModel;
using Evlefen.BusinessObjects.Model;

namespace Evlefen
{
    public class OrderGroup : ObservableCollection<Pill>
    {
        public OrderGroup(string title, string price, bool expanded)
        {
            Title = title;
            Price = price;
            Expanded = expanded;
        }

        public string Title { get; }

        public string Price { get; }

        public bool Expanded { get; }
    }
}
