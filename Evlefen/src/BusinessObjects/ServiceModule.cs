/*
 * The app's client of its web service. Each member sends its request as JSON to one route under the
 * base URL (setting "ApiBaseUrl") and reads the reply into its model. It never returns null and
 * never throws: when the service cannot be reached or its reply cannot be read, the model comes back
 * with StatusCode set (from the reply, or ServiceUnavailable when there was none), Status holding a
 * message to show, and a data object carrying the same message.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Evlefen.BusinessObjects.Model;
using Evlefen.Utility.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;

namespace Evlefen.BusinessObjects
{
    /// <summary>
    /// Its only state is the HTTP handler. Each member is a one-line call to Send, and Send reads
    /// the base URL from settings at call time, as do the members that use CustomerId, so a changed
    /// ApiBaseUrl or CustomerID takes effect on the next call.
    /// </summary>
    public class ServiceModule : IServiceModule
    {
        /// <summary>
        /// Used only when the ApiBaseUrl setting has no value; being public const, its value is
        /// copied into any assembly compiled against it.
        /// </summary>
        public const string DefaultBaseUrl = "http://localhost:5080/";

        /// <summary>
        /// The Utility qualifier matters: unqualified, HttpClientHandler would bind to
        /// System.Net.Http.HttpClientHandler from the usings, which is a different class.
        /// </summary>
        readonly IHttpHandler http = new Utility.HttpClientHandler();

        /// <summary>
        /// Resolved through DependencyService on every access rather than cached, so it works only
        /// after the platform has registered an ISettingsService.
        /// </summary>
        static ISettingsService Settings => DependencyService.Get<ISettingsService>();

        /// <summary>
        /// The signed-in customer, for the calls that do not pass one.
        /// </summary>
        static string CustomerId => Settings.GetValueOrDefault("CustomerID", string.Empty);

        /// <summary>
        /// Null becomes empty, so a null id is sent as "c_id=" rather than the text "null".
        /// Reserved characters are percent-encoded, e.g. "a b&amp;c" becomes "a%20b%26c", which
        /// keeps a value inside its own query parameter or path segment.
        /// </summary>
        static string Escape(string value) => Uri.EscapeDataString(value ?? string.Empty);

        /// <summary>
        /// Sends body as JSON with POST, or GETs the route when there is no body.
        /// </summary>
        async Task<T> Send<T>(string route, object body = null)
        {
            var url = Settings.GetValueOrDefault("ApiBaseUrl", DefaultBaseUrl).TrimEnd('/') + "/" + route;
            // Stays ServiceUnavailable until a response arrives. The catch block relies on this to
            // tell a failure before any reply (no connection, or the body failing to serialize)
            // from one that happens while reading a reply.
            var code = HttpStatusCode.ServiceUnavailable;
            string status;
            try
            {
                // The presence of a body alone picks the verb. A non-null body is serialized with
                // Json.NET and POSTed as UTF-8 application/json, and null means GET, so a member
                // that must POST has to pass some object, even an anonymous one.
                var response = body == null
                    ? await http.GetAsync(url)
                    : await http.PostAsync(url, new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
                code = response.StatusCode;
                // Only 2xx codes are read as a model; other codes never reach the deserializer, so
                // a JSON error body on, say, a 400 is discarded and replaced by the Failure
                // message.
                if (response.IsSuccessStatusCode)
                {
                    // Malformed JSON throws here and is caught below as an unreadable reply; an
                    // empty body or the literal null yields null instead and takes the empty-reply
                    // path.
                    var result = JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
                    if (result != null)
                    {
                        // Writes the HTTP code into the model's top-level StatusCode, e.g.
                        // {"StatusCode":200}, overwriting any StatusCode the body carried. Nested
                        // ones, such as data.StatusCode in EditAddressResponseModel, are left as
                        // the service sent them.
                        JsonConvert.PopulateObject("{\"StatusCode\":" + (int)code + "}", result);
                        return result;
                    }
                    // A 2xx reply without an object is reported as BadGateway, so a caller
                    // checking StatusCode never sees a success code on a model that was not filled
                    // from the reply.
                    code = HttpStatusCode.BadGateway;
                    status = "The service sent an empty reply.";
                }
                else
                {
                    // For example, a 404 gives "The service answered 404 Not Found.", with the
                    // reason text the server sent.
                    status = $"The service answered {(int)code} {response.ReasonPhrase}.";
                }
            }
            catch (Exception)
            {
                // If code is still ServiceUnavailable, the exception came before a response was
                // assigned. Otherwise the status line was 2xx and reading, parsing or stamping the
                // body threw, which is treated as a bad reply.
                if (code == HttpStatusCode.ServiceUnavailable)
                {
                    status = "The service cannot be reached. Please try again later.";
                }
                else
                {
                    code = HttpStatusCode.BadGateway;
                    status = "The service sent a reply that could not be read.";
                }
            }
            // Reached on every path that did not return a filled model.
            return Failure<T>(code, status);
        }

        /// <summary>
        /// Builds the reply as JSON and converts it to T, so one routine serves every model: each
        /// key lands only where T has a matching member, and the rest are ignored.
        /// </summary>
        static T Failure<T>(HttpStatusCode code, string status)
        {
            // Keys appear both at top level and under data because models keep their message in
            // different places. LoginPageModel gets Data.Message, EditAddressResponseModel gets
            // Data.Success false, Data.StatusCode and Data.Message, and
            // AddRemoveProtocolSuppResponse gets its top-level Message, all carrying status.
            var failure = new JObject
            {
                ["StatusCode"] = (int)code,
                ["Status"] = status,
                ["success"] = false,
                ["message"] = status,
                ["data"] = new JObject { ["StatusCode"] = (int)code, ["success"] = false, ["message"] = status, ["responseCode"] = string.Empty }
            };
            // Conversion uses Json.NET's default serializer, so the same JsonProperty names that
            // map replies also map these keys.
            return failure.ToObject<T>();
        }

        public Task<ScheduleModel> CancelOrder(Model.Autoship.AutoShipRequestModel autoShipRequestModel) =>
            Send<ScheduleModel>("orders/cancel", autoShipRequestModel);

        public Task<ScheduleModel> ChangeOrderDate(ScheduleChangeRequestModel scheduleChangeRequestModel) =>
            Send<ScheduleModel>("orders/change-date", scheduleChangeRequestModel);

        /// <summary>
        /// A failed call still yields a LoginPageModel, but with a null C_id and both subscription
        /// flags false, since Failure supplies none of those keys.
        /// </summary>
        public Task<LoginPageModel> CheckIfValidUser(Model.Login.LoginRequestModel loginRequestModel) =>
            Send<LoginPageModel>("login", loginRequestModel);

        /// <summary>
        /// The anonymous object serializes as {"email": ...}; its member name becomes the JSON key
        /// sent.
        /// </summary>
        public Task<LoginPageModel> ForgotPasswordAPI(string EmailID) =>
            Send<LoginPageModel>("forgot-password", new { email = EmailID });

        /// <summary>
        /// A GET because no body is passed; CreateNewOrder POSTs to the same orders path, and only
        /// the verb tells the two apart.
        /// </summary>
        public Task<AllOrdersModel> GetAllOrders(string c_id) =>
            Send<AllOrdersModel>("orders?c_id=" + Escape(c_id));

        public Task<PayBillShipModel> GetBillingShippingInfo(string c_id) =>
            Send<PayBillShipModel>("billing-shipping?c_id=" + Escape(c_id));

        public Task<ContactUsModel> GetContactInfo() =>
            Send<ContactUsModel>("contact-info");

        public Task<KCDetailsModel> GetKCDetails(string uniqueid) =>
            Send<KCDetailsModel>("kc-details?uniqueid=" + Escape(uniqueid));

        public Task<KnowledgeCenterModel> GetKnowledgeCenterInfo(string c_id) =>
            Send<KnowledgeCenterModel>("knowledge-center?c_id=" + Escape(c_id));

        /// <summary>
        /// Both ids are escaped separately, e.g. c_id "7" and t_id "x&amp;y" give
        /// "order?c_id=7&amp;t_id=x%26y".
        /// </summary>
        public Task<CurrentOrderModel> GetOrder(string c_id, string t_id) =>
            Send<CurrentOrderModel>("order?c_id=" + Escape(c_id) + "&t_id=" + Escape(t_id));

        public Task<LandingPageModel> GetPillInformation(string c_id) =>
            Send<LandingPageModel>("pill-information?c_id=" + Escape(c_id));

        public Task<ShippingAddress> GetShippingInfo(string c_id) =>
            Send<ShippingAddress>("shipping?c_id=" + Escape(c_id));

        public Task<StandingOrder> GetStandingOrder(string c_id) =>
            Send<StandingOrder>("standing-order?c_id=" + Escape(c_id));

        public Task<Model.CheckIn.SurveyQuestionsModel> GetSurveyData(string groupId) =>
            Send<Model.CheckIn.SurveyQuestionsModel>("survey?group_id=" + Escape(groupId));

        public Task<CheckInModel> GetSurveyGroups() =>
            Send<CheckInModel>("survey-groups");

        /// <summary>
        /// The same model type serves as request and reply, so the returned object is a new
        /// instance, not the one passed in.
        /// </summary>
        public Task<Model.CheckIn.SubmitSurveyModel> SubmitSurveyAsync(Model.CheckIn.SubmitSurveyModel submitSurveyModel) =>
            Send<Model.CheckIn.SubmitSurveyModel>("survey", submitSurveyModel);

        public Task<Model.Cancellation.CancellationReasonsModel> GetCancellationReasons() =>
            Send<Model.Cancellation.CancellationReasonsModel>("cancellation-reasons");

        /// <summary>
        /// Shares its route with GetCancellationReasons above; this one POSTs because it passes a
        /// body, while that one GETs.
        /// </summary>
        public Task<Model.Cancellation.SubmitCancellationReasonsModel> SubmitCancellationReasons(Model.Cancellation.SubmitCancellationReasonsModel submitCancellationReasons) =>
            Send<Model.Cancellation.SubmitCancellationReasonsModel>("cancellation-reasons", submitCancellationReasons);

        public Task<Model.ChangePassword.ChangePasswordResponseModel> ChangePassword(Model.ChangePassword.ChangePasswordRequestModel changePasswordRequestModel) =>
            Send<Model.ChangePassword.ChangePasswordResponseModel>("change-password", changePasswordRequestModel);

        public Task<Model.Credits.CreditsResponseModel> GetCustomerCreditsForReferral(string c_id) =>
            Send<Model.Credits.CreditsResponseModel>("credits?c_id=" + Escape(c_id));

        public Task<Model.Country.CountryResponseModel> GetAllCountries() =>
            Send<Model.Country.CountryResponseModel>("countries");

        public Task<Model.States.StatesResponseModel> GetStatesByCountryCode(string countrycode) =>
            Send<Model.States.StatesResponseModel>("states?country_code=" + Escape(countrycode));

        public Task<Model.Tracking.TrackOrderResponseModel> GetLastOrderTrackingInfo(string c_id) =>
            Send<Model.Tracking.TrackOrderResponseModel>("tracking?c_id=" + Escape(c_id));

        public Task<Model.Address.EditAddressResponseModel> SubmitShippingAddress(Model.Address.CustomerAddressModel editShippingAddressRequest) =>
            Send<Model.Address.EditAddressResponseModel>("shipping-address", editShippingAddressRequest);

        public Task<Model.Payment.BillingDetailsResponse> GetBillingDetails(string c_id) =>
            Send<Model.Payment.BillingDetailsResponse>("billing?c_id=" + Escape(c_id));

        public Task<Model.Payment.SubmitCardDetailsResponseModel> SubmitCardDetails(Model.Payment.SubmitCardDetailsRequestModel submitCardDetailsRequestModel) =>
            Send<Model.Payment.SubmitCardDetailsResponseModel>("card", submitCardDetailsRequestModel);

        public Task<Model.Address.EditAddressResponseModel> SubmitBillingAddress(Model.Address.CustomerAddressModel editBillingAddressRequest) =>
            Send<Model.Address.EditAddressResponseModel>("billing-address", editBillingAddressRequest);

        public Task<Model.AddToPack.RemainingRecommendationsResponse> GetRemainingRecommendations(string c_id) =>
            Send<Model.AddToPack.RemainingRecommendationsResponse>("remaining-recommendations?c_id=" + Escape(c_id));

        public Task<Model.AddToPack.AddRemoveProtocolSuppResponse> AddRecommendedProtocol(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest) =>
            Send<Model.AddToPack.AddRemoveProtocolSuppResponse>("pack/protocols/add", addRemoveProtocolSuppRequest);

        public Task<Model.AddToPack.AddRemoveProtocolSuppResponse> RemoveProtocol(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest) =>
            Send<Model.AddToPack.AddRemoveProtocolSuppResponse>("pack/protocols/remove", addRemoveProtocolSuppRequest);

        public Task<Model.AddToPack.AllSupplementsResponse> GetAllSupplements() =>
            Send<Model.AddToPack.AllSupplementsResponse>("supplements");

        public Task<Model.AddToPack.SupplementCategoriesResponse> GetAllSupplementCategories() =>
            Send<Model.AddToPack.SupplementCategoriesResponse>("supplement-categories");

        public Task<Model.AddToPack.AddRemoveProtocolSuppResponse> AddSupplement(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest) =>
            Send<Model.AddToPack.AddRemoveProtocolSuppResponse>("pack/supplements/add", addRemoveProtocolSuppRequest);

        public Task<Model.AddToPack.AddRemoveProtocolSuppResponse> RemoveSupplement(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest) =>
            Send<Model.AddToPack.AddRemoveProtocolSuppResponse>("pack/supplements/remove", addRemoveProtocolSuppRequest);

        public Task<Model.AddToPack.AllProductsResponse> GetAllProducts() =>
            Send<Model.AddToPack.AllProductsResponse>("products");

        public Task<Model.Assessment.SignupResponseModel> SignupUserAsync(Model.Assessment.SignupRequestModel signupRequestModel) =>
            Send<Model.Assessment.SignupResponseModel>("signup", signupRequestModel);

        /// <summary>
        /// Writes the flag as the literal "true" or "false" rather than bool.ToString(), which
        /// would give "True". The c_id comes from the stored setting and is empty when none is
        /// saved.
        /// </summary>
        public Task<Model.Assessment.AssessmentModel> GetAssessmentQuestions(string questionId, string gender, string age, bool GetPreviousQuestion) =>
            Send<Model.Assessment.AssessmentModel>("assessment/question?question_id=" + Escape(questionId) + "&gender=" + Escape(gender)
                + "&age=" + Escape(age) + "&previous=" + (GetPreviousQuestion ? "true" : "false") + "&c_id=" + Escape(CustomerId));

        public Task<Model.Assessment.AnswerResponseModel> SubmitAssessmentAnswers(Model.Assessment.AnswerRequestModel answerRequestModel) =>
            Send<Model.Assessment.AnswerResponseModel>("assessment/answers", answerRequestModel);

        public Task<Model.Medications.MedicationsResponseModel> GetAllMedications() =>
            Send<Model.Medications.MedicationsResponseModel>("medications");

        public Task<KnowledgeCenterModel> GetRecommendedProducts(Model.Recommendations.GetRecommendationRequest getRecommendationRequest) =>
            Send<KnowledgeCenterModel>("recommended-products", getRecommendationRequest);

        /// <summary>
        /// Takes no id parameter; like the other members using CustomerId, it depends on CustomerID
        /// having been saved before the call.
        /// </summary>
        public Task<Model.Recommendations.GetRecommendationsResponse> GetRecommendedProtocols() =>
            Send<Model.Recommendations.GetRecommendationsResponse>("recommendations?c_id=" + Escape(CustomerId));

        /// <summary>
        /// The active value goes in the query string, while the request model is POSTed as the
        /// body.
        /// </summary>
        public Task<Model.Recommendations.AddRemoveFromCartResponseModel> AddRemoveProductsFromCart(Model.Recommendations.AddRemoveFromCartRequestModel addRemoveFromCartRequestModel, string active) =>
            Send<Model.Recommendations.AddRemoveFromCartResponseModel>("cart/protocols?active=" + Escape(active), addRemoveFromCartRequestModel);

        public Task<Model.Shop.ShoppingSupplementsResponse> GetShoppingSupplementsAsync() =>
            Send<Model.Shop.ShoppingSupplementsResponse>("shop/supplements?c_id=" + Escape(CustomerId));

        /// <summary>
        /// The choice value becomes a path segment; Escape encodes "/" as "%2F", so it cannot add
        /// extra segments to the route.
        /// </summary>
        public Task<Model.Shop.AddRemoveSupplementToCartResponseModel> AddRemoveSupplementToCart(Model.Shop.AddRemoveSupplementToCartRequestModel addRemoveFromCartRequestModel, string choice) =>
            Send<Model.Shop.AddRemoveSupplementToCartResponseModel>("cart/supplements/" + Escape(choice), addRemoveFromCartRequestModel);

        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> CheckIfCustomerHasStandingOrder() =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("standing-order/check?c_id=" + Escape(CustomerId));

        public Task<Model.Assessment.AdvisorCheckResponseModel> AdvisorCheckAsync(string email, string gender) =>
            Send<Model.Assessment.AdvisorCheckResponseModel>("advisor-check?email=" + Escape(email) + "&gender=" + Escape(gender));

        public Task<Model.Checkout.CreateAccount.CreateAccountResponseModel> CreateUserAccountAsync(Model.Checkout.CreateAccount.CreateAccountRequestModel createAccountRequestModel) =>
            Send<Model.Checkout.CreateAccount.CreateAccountResponseModel>("account", createAccountRequestModel);

        /// <summary>
        /// Follows the same rule as AddRemoveSupplementToCart: the escaped endpoint is one path
        /// segment under address/.
        /// </summary>
        public Task<Model.Checkout.CreateAccount.CreateAccountResponseModel> CreateUserShippingBillingAddress(Model.Address.CustomerAddressModel customerAddress, string billingOrShippingEndPoint) =>
            Send<Model.Checkout.CreateAccount.CreateAccountResponseModel>("address/" + Escape(billingOrShippingEndPoint), customerAddress);

        public Task<Model.Checkout.PlaceOrder.CartDetailsResponseModel> GetCartDetails() =>
            Send<Model.Checkout.PlaceOrder.CartDetailsResponseModel>("cart?c_id=" + Escape(CustomerId));

        public Task<Model.Checkout.PlaceOrder.PlaceOrderResponseModel> CreateNewOrder(Model.Checkout.PlaceOrder.PlaceOrderRequestModel placeOrderRequestModel) =>
            Send<Model.Checkout.PlaceOrder.PlaceOrderResponseModel>("orders", placeOrderRequestModel);

        public Task<Model.Checkout.OrderConfirmation.OrderConfirmationResponseModel> GetOrderConfirmationDetails(string transactionId) =>
            Send<Model.Checkout.OrderConfirmation.OrderConfirmationResponseModel>("order-confirmation?transaction_id=" + Escape(transactionId));

        public Task<Model.Upsell.BestSellingProductsModel> GetBestSellingProductsAsync() =>
            Send<Model.Upsell.BestSellingProductsModel>("best-sellers?c_id=" + Escape(CustomerId));

        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> ChangeNextOrder(Model.Recommendations.ChangeNextOrderRequestModel changeNextOrderRequestModel) =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("next-order", changeNextOrderRequestModel);

        public Task<Model.Discount.DiscountResponseModel> GetDiscountDetailsAsync(string promocode) =>
            Send<Model.Discount.DiscountResponseModel>("discount?promocode=" + Escape(promocode));

        /// <summary>
        /// Wraps the stored id in an anonymous body so the call is a POST; with a null body, Send
        /// would GET the route instead.
        /// </summary>
        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> ApplyOneTimeDiscount() =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("one-time-discount", new { c_id = CustomerId });

        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> SendDeleteAccAuthCodeAsync() =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("account/delete-code", new { c_id = CustomerId });

        /// <summary>
        /// The choice value selects the route under account/, escaped as a single segment, while
        /// the request model is the POST body.
        /// </summary>
        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> VerifyOrDeleteAccAsync(Model.DeleteAccount.DeleteAccRequestModel deleteAccRequestModel, string choice) =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("account/" + Escape(choice), deleteAccRequestModel);

        public Task<Model.Assessment.CheckCustomerStandingOrderResponse> SubmitReview(Model.StoreReview.SubmitReviewRequestModel review) =>
            Send<Model.Assessment.CheckCustomerStandingOrderResponse>("review", review);
    }
}
