/*
 * Pairs a month number with its name, both as strings.
 */
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model
{
    public class Month
    {
        public string MonthNumber { get; set; }
        public string MonthName { get; set; }
    }
}
