using System.Linq;
using System.Threading.Tasks;

namespace Evlefen.BusinessObjects
{
    /// <summary>
    /// Every member returns a Task of a response model, so callers await each call; none of these
    /// signatures takes a cancellation token.
    /// </summary>
    public interface IServiceModule
    {
        /// <summary>
        /// Cancel an order from "Orders" tab
        /// </summary>
        /// <param name="autoShipRequestModel"></param>
        /// <returns></returns>
        Task<ScheduleModel> CancelOrder(Model.Autoship.AutoShipRequestModel autoShipRequestModel);

        /// <summary>
        /// Change the date on the current order from "Orders" tab
        /// </summary>
        /// <param name="scheduleChangeRequestModel"></param>
        /// <returns></returns>
        Task<ScheduleModel> ChangeOrderDate(ScheduleChangeRequestModel scheduleChangeRequestModel);

        /// <summary>
        /// validate the user and login
        /// </summary>
        /// <param name="loginRequestModel"></param>
        /// <returns></returns>
        Task<LoginPageModel> CheckIfValidUser(Model.Login.LoginRequestModel loginRequestModel);

        /// <summary>
        /// Forgot password resetlink
        /// </summary>
        /// <param name="EmailID"></param>
        /// <returns></returns>
        Task<LoginPageModel> ForgotPasswordAPI(string EmailID);

        /// <summary>
        /// Get all orders for account page
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<AllOrdersModel> GetAllOrders(string c_id);

        /// <summary>
        /// Get payment info on "Orders" tab
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<PayBillShipModel> GetBillingShippingInfo(string c_id);

        /// <summary>
        /// Information for the "Contact Us" button on the landing page
        /// </summary>
        /// <returns></returns>
        Task<ContactUsModel> GetContactInfo();

        /// <summary>
        /// KC product details
        /// </summary>
        /// <param name="uniqueid"></param>
        /// <returns></returns>
        Task<KCDetailsModel> GetKCDetails(string uniqueid);

        /// <summary>
        /// Getting data from KC into the "My Pack" screen
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<KnowledgeCenterModel> GetKnowledgeCenterInfo(string c_id);

        /// <summary>
        /// Main data getter for the landing page
        /// </summary>
        /// <param name="c_id"></param>
        /// <param name="t_id"></param>
        /// <returns></returns>
        Task<CurrentOrderModel> GetOrder(string c_id, string t_id);

        /// <summary>
        /// Get pill information for the landing page
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<LandingPageModel> GetPillInformation(string c_id);

        /// <summary>
        /// Shipping info on the Orders tab in "My Account"
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<ShippingAddress> GetShippingInfo(string c_id);

        /// <summary>
        /// Get standing order for "Orders" tab
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<StandingOrder> GetStandingOrder(string c_id);

        /// <summary>
        /// Get data for surveys on Check in screen
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        Task<Model.CheckIn.SurveyQuestionsModel> GetSurveyData(string groupId);

        /// <summary>
        /// Get list of surveys on Check in screen
        /// </summary>
        /// <returns></returns>
        Task<Model.CheckInModel> GetSurveyGroups();

        /// <summary>
        /// Submit survey answers from check in screen
        /// </summary>
        /// <param name="submitSurveyModel"></param>
        /// <returns></returns>
        Task<Model.CheckIn.SubmitSurveyModel> SubmitSurveyAsync(Model.CheckIn.SubmitSurveyModel submitSurveyModel);

        /// <summary>
        /// Get cancellation reasons on the Modify screen
        /// </summary>
        /// <returns></returns>
        Task<Model.Cancellation.CancellationReasonsModel> GetCancellationReasons();

        /// <summary>
        /// Submit cancellation reasons from Modify screen.
        /// </summary>
        /// <param name="submitCancellationReasons"></param>
        /// <returns></returns>
        Task<Model.Cancellation.SubmitCancellationReasonsModel> SubmitCancellationReasons(Model.Cancellation.SubmitCancellationReasonsModel submitCancellationReasons);

        /// <summary>
        /// Change password API
        /// </summary>
        /// <param name="changePasswordRequestModel"></param>
        /// <returns></returns>
        Task<Model.ChangePassword.ChangePasswordResponseModel> ChangePassword(Model.ChangePassword.ChangePasswordRequestModel changePasswordRequestModel);

        /// <summary>
        /// Get customer credits so he/she can share with friend
        /// </summary>
        /// <returns></returns>
        Task<Model.Credits.CreditsResponseModel> GetCustomerCreditsForReferral(string c_id);

        /// <summary>
        /// Get all countries list
        /// </summary>
        /// <returns></returns>
        Task<Model.Country.CountryResponseModel> GetAllCountries();

        /// <summary>
        /// Get all states based on countrycode
        /// </summary>
        /// <param name="countrycode"></param>
        /// <returns></returns>
        Task<Model.States.StatesResponseModel> GetStatesByCountryCode(string countrycode);

        /// <summary>
        /// To track the last order created
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<Model.Tracking.TrackOrderResponseModel> GetLastOrderTrackingInfo(string c_id);

        /// <summary>
        /// Submit shipping/mailing address to edit
        /// </summary>
        /// <param name="editShippingAddressRequest"></param>
        /// <returns></returns>
        Task<Model.Address.EditAddressResponseModel> SubmitShippingAddress(Model.Address.CustomerAddressModel editShippingAddressRequest);

        /// <summary>
        /// Get billing details to the user in las order created.
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<Model.Payment.BillingDetailsResponse> GetBillingDetails(string c_id);

        /// <summary>
        /// Submit card details to get billing address
        /// </summary>
        /// <param name="submitCardDetailsRequestModel"></param>
        /// <returns></returns>
        Task<Model.Payment.SubmitCardDetailsResponseModel> SubmitCardDetails(Model.Payment.SubmitCardDetailsRequestModel submitCardDetailsRequestModel);

        /// <summary>
        /// Submit billing addres to edit
        /// </summary>
        /// <param name="editBillingAddressRequest"></param>
        /// <returns></returns>
        Task<Model.Address.EditAddressResponseModel> SubmitBillingAddress(Model.Address.CustomerAddressModel editBillingAddressRequest);

        /// <summary>
        /// Get remaining recommendations to add to pack
        /// </summary>
        /// <param name="c_id"></param>
        /// <returns></returns>
        Task<Model.AddToPack.RemainingRecommendationsResponse> GetRemainingRecommendations(string c_id);

        /// <summary>
        /// Add recommended protocol to pack
        /// </summary>
        /// <param name="addRemoveProtocolSuppRequest"></param>
        /// <returns></returns>
        Task<Model.AddToPack.AddRemoveProtocolSuppResponse> AddRecommendedProtocol(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest);

        /// <summary>
        /// Remove recommended protocol from pack
        /// </summary>
        /// <param name="addRemoveProtocolSuppRequest"></param>
        /// <returns></returns>
        Task<Model.AddToPack.AddRemoveProtocolSuppResponse> RemoveProtocol(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest);

        /// <summary>
        /// Get all supplements
        /// </summary>
        /// <returns></returns>
        Task<Model.AddToPack.AllSupplementsResponse> GetAllSupplements();

        /// <summary>
        /// Get supplement categories
        /// </summary>
        /// <returns></returns>
        Task<Model.AddToPack.SupplementCategoriesResponse> GetAllSupplementCategories();

        /// <summary>
        /// Add Supplements to pack
        /// </summary>
        /// <param name="addRemoveProtocolSuppRequest"></param>
        /// <returns></returns>
        Task<Model.AddToPack.AddRemoveProtocolSuppResponse> AddSupplement(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest);

        /// <summary>
        /// Remove supplements from pack
        /// </summary>
        /// <param name="addRemoveProtocolSuppRequest"></param>
        /// <returns></returns>
        Task<Model.AddToPack.AddRemoveProtocolSuppResponse> RemoveSupplement(Model.AddToPack.AddRemoveProtocolSuppRequest addRemoveProtocolSuppRequest);

        /// <summary>
        /// Get all products
        /// </summary>
        /// <returns></returns>
        Task<Model.AddToPack.AllProductsResponse> GetAllProducts();

        /// <summary>
        /// Signup user after assessment
        /// </summary>
        /// <param name="signupRequestModel"></param>
        /// <returns></returns>
        Task<Model.Assessment.SignupResponseModel> SignupUserAsync(Model.Assessment.SignupRequestModel signupRequestModel);

        /// <summary>
        /// get Questionnaire for each step of the assessment
        /// </summary>
        /// <param name="questionId"></param>
        /// <param name="gender"></param>
        /// <param name="age"></param>
        /// <param name="GetPreviousQuestion"></param>
        /// <returns></returns>
        Task<Model.Assessment.AssessmentModel> GetAssessmentQuestions(string questionId, string gender, string age, bool GetPreviousQuestion);

        /// <summary>
        /// Submit answers on Assessment screen and get next question
        /// </summary>
        /// <param name="answerRequestModel"></param>
        /// <returns></returns>
        Task<Model.Assessment.AnswerResponseModel> SubmitAssessmentAnswers(Model.Assessment.AnswerRequestModel answerRequestModel);

        /// <summary>
        /// Get all medications to add to pack
        /// </summary>
        /// <returns></returns>
        Task<Model.Medications.MedicationsResponseModel> GetAllMedications();

        /// <summary>
        /// This is to get all recommended product list when user has more products
        /// then what he has added to pack. User will be displayed list of products and
        /// then can decide to add to pack or not.
        /// </summary>
        /// <param name="getRecommendationRequest"></param>
        /// <returns></returns>
        Task<KnowledgeCenterModel> GetRecommendedProducts(Model.Recommendations.GetRecommendationRequest getRecommendationRequest);

        /// <summary>
        /// This is to get recommended protocol after user has went through assessment process
        /// </summary>
        /// <returns></returns>
        Task<Model.Recommendations.GetRecommendationsResponse> GetRecommendedProtocols();

        /// <summary>
        /// This is to add or remove products from cart after user submits the assessment
        /// </summary>
        /// <param name="addRemoveFromCartRequestModel"></param>
        /// <param name="active"></param>
        /// <returns></returns>
        Task<Model.Recommendations.AddRemoveFromCartResponseModel> AddRemoveProductsFromCart(Model.Recommendations.AddRemoveFromCartRequestModel addRemoveFromCartRequestModel, string active);

        /// <summary>
        /// Get shopping supplements to the items api.kibo.com just like we get all supplements
        /// for protocol.
        /// </summary>
        /// <returns></returns>
        Task<Model.Shop.ShoppingSupplementsResponse> GetShoppingSupplementsAsync();

        /// <summary>
        /// Add or remove supplements to cart.
        /// </summary>
        /// <param name="addRemoveFromCartRequestModel"></param>
        /// <param name="choice"></param>
        /// <returns></returns>
        Task<Model.Shop.AddRemoveSupplementToCartResponseModel> AddRemoveSupplementToCart(Model.Shop.AddRemoveSupplementToCartRequestModel addRemoveFromCartRequestModel, string choice);

        /// <summary>
        /// Check if user has standing order to show ITR page or not.
        /// </summary>
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> CheckIfCustomerHasStandingOrder();

        /// <summary>
        /// This is to decide if an advisor should be notified.
        /// </summary>
        /// <param name="email"></param>
        /// <param name="gender"></param>
        /// <returns></returns>
        Task<Model.Assessment.AdvisorCheckResponseModel> AdvisorCheckAsync(string email, string gender);

        /// <summary>
        /// Create user account only if guest checkout was selected.
        /// </summary>
        /// <param name="createAccountRequestModel"></param>
        /// <returns></returns>
        Task<Model.Checkout.CreateAccount.CreateAccountResponseModel> CreateUserAccountAsync(Model.Checkout.CreateAccount.CreateAccountRequestModel createAccountRequestModel);

        /// <summary>
        /// Send user address to save it in the account's address
        /// </summary>
        /// <param name="customerAddress"></param>
        /// <param name="billingOrShippingEndPoint"></param>
        /// <returns></returns>
        Task<Model.Checkout.CreateAccount.CreateAccountResponseModel> CreateUserShippingBillingAddress(Model.Address.CustomerAddressModel customerAddress, string billingOrShippingEndPoint);

        /// <summary>
        /// Get customer cart details.
        /// </summary>
        /// <returns></returns>
        Task<Model.Checkout.PlaceOrder.CartDetailsResponseModel> GetCartDetails();

        /// <summary>
        /// Create new order.
        /// </summary>
        /// <param name="placeOrderRequestModel"></param>
        /// <returns></returns>
        Task<Model.Checkout.PlaceOrder.PlaceOrderResponseModel> CreateNewOrder(Model.Checkout.PlaceOrder.PlaceOrderRequestModel placeOrderRequestModel);

        /// <summary>
        /// Get order confirmation data.
        /// </summary>
        /// <param name="transactionId"></param>
        /// <returns></returns>
        Task<Model.Checkout.OrderConfirmation.OrderConfirmationResponseModel> GetOrderConfirmationDetails(string transactionId);

        /// <summary>
        /// Get list of best selling products to show up-sells on product list.
        /// </summary>
        /// <returns></returns>
        Task<Model.Upsell.BestSellingProductsModel> GetBestSellingProductsAsync();

        /// <summary>
        /// For existing customers changing ITR order from rec screen
        /// </summary>
        /// <param name="changeNextOrderRequestModel"></param>
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> ChangeNextOrder(Model.Recommendations.ChangeNextOrderRequestModel changeNextOrderRequestModel);

        /// <summary>
        /// Get discount details to apply promocode discounts
        /// </summary>
        /// <param name="promocode"></param>
        /// <returns></returns>
        Task<Model.Discount.DiscountResponseModel> GetDiscountDetailsAsync(string promocode);

        /// <summary>
        /// For existing customers to apply one time discount from recs screen
        /// </summary>
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> ApplyOneTimeDiscount();

        /// <summary>
        /// Send email for deleting account AuthCode
        /// </summary> 
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> SendDeleteAccAuthCodeAsync();

        /// <summary>
        /// Send email for verifying/deleting account AuthCode
        /// </summary>  
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> VerifyOrDeleteAccAsync(Model.DeleteAccount.DeleteAccRequestModel deleteAccRequestModel, string choice);

        /// <summary>
        /// Send section content and the star rating for review
        /// </summary> 
        /// <returns></returns>
        Task<Model.Assessment.CheckCustomerStandingOrderResponse> SubmitReview(Model.StoreReview.SubmitReviewRequestModel review);
    }
}
