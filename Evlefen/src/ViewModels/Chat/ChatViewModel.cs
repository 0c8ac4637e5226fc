/*
 * Fetches a chat URL for the chat page and holds it, along with a web view source, in properties
 * set through SetProperty. GetContactInfo checks connectivity, shows a progress indicator while
 * the service module call runs, then either stores the returned URL or shows the returned message
 * as an alert on the page given to the constructor.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Evlefen.BusinessObjects;
using Evlefen.DependencyInjection;
using Xamarin.Forms;

namespace Evlefen.ViewModels.Chat
{
	public class ChatViewModel: BaseViewModel
	{
		private ChatContainerPage chatContainerPageRef;
		private string _ChatUrl;
		private WebViewSource _WebviewSource;
		public WebViewSource WebviewSource
		{
			get
			{
				return _WebviewSource;
			}
			set
			{
				SetProperty(ref _WebviewSource, value, nameof(WebviewSource));
			}
		}
		public string ChatUrl
		{
			get
			{
				return _ChatUrl;
			}
			set
			{
				SetProperty(ref _ChatUrl, value, nameof(ChatUrl));
			}
		}
		/// <summary>
		/// The page is kept only to host the alerts raised by GetContactInfo.
		/// </summary>
		public ChatViewModel(ChatContainerPage chatContainerPage)
		{
			chatContainerPageRef = chatContainerPage;
		}

		internal async Task GetContactInfo()
		{
			if (DependencyService.Get<INetworkService>().CheckInternetConnection())
			{
				DependencyService.Get<IProgressService>().ShowProgress("Loading...");
				var result = await IocHelper.Resolve<IServiceModule>().GetContactInfo();
				// Both an HTTP 200 status and the Success flag are needed; otherwise the response
				// message is shown instead of setting ChatUrl.
				if (result.StatusCode == HttpStatusCode.OK && result.Success)
				{
					ChatUrl = result.Data.ZendeskUrl;
					DependencyService.Get<IProgressService>().HideProgress();
				}
				else
				{
					DependencyService.Get<IProgressService>().HideProgress();
					await chatContainerPageRef.DisplayAlert(string.Empty, result.Data.Message, strings.OK);
				}
			}
			else
			{
				// No progress indicator was shown on this path, so there is nothing to hide.
				await chatContainerPageRef.DisplayAlert(string.Empty, strings.LostInternet, strings.OK);
			}
		}
	}
}
