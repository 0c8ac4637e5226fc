/*
 * Models a store-credit history reply: the response code, the customer id and a list of
 * Transaction entries, with error details under the data key as an ApiErrorModel. Each Transaction
 * carries an amount, a type, a usage string, a date and a source.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Evlefen.BusinessObjects.Model.Credits
{
    public class CreditsResponseModel : BaseModel
    {
        [JsonProperty(PropertyName = "responseCode")]
        public string ResponseCode { get; set; }

        [JsonProperty(PropertyName = "c_id")]
        public string Cid { get; set; }

        [JsonProperty(PropertyName = "transactions")]
        public List<Transaction> Transactions { get; set; }

        [JsonProperty(PropertyName = "data")]
        public ApiErrorModel Data { get; set; }
    }

    public class Transaction
    {
        [JsonProperty(PropertyName = "creditAmount")]
        public double CreditAmount { get; set; }

        [JsonProperty(PropertyName = "creditType")]
        public string CreditType { get; set; }

        [JsonProperty(PropertyName = "creditUsed")]
        public string CreditUsed { get; set; }

        [JsonProperty(PropertyName = "creditDate")]
        public DateTime CreditDate { get; set; }

        [JsonProperty(PropertyName = "source")]
        public string Source { get; set; }

        /// <summary>
        /// Has no JsonProperty attribute, so it binds only to a key of its own name and otherwise
        /// stays false.
        /// </summary>
        public bool ShowWillApplyLabel { get; set; }
    }
}
