/*
 * Reply listing the customer's past orders. Each Transaction is one order row of the order history
 * page, which lives in Evlefen.ViewModels.History beside its users (the credits model has its own
 * Transaction).
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evlefen.BusinessObjects.Model;

namespace Evlefen.BusinessObjects
{
    public class AllOrdersModel : BaseModel
    {
        [JsonProperty(PropertyName = "transactions")]
        public List<ViewModels.History.Transaction> Transactions { get; set; }
    }
}

namespace Evlefen.ViewModels.History
{
    public class Transaction
    {
        [JsonProperty(PropertyName = "transaction_id")]
        public string TransactionId { get; set; }

        [JsonProperty(PropertyName = "order_date")]
        public DateTime OrderDate { get; set; }

        [JsonProperty(PropertyName = "transaction_amount")]
        public string TransactionAmount { get; set; }
    }
}
