/*
 * Offers two choices and a cancel button on the current page and returns the title of the button
 * chosen.
 */
using System.Threading.Tasks;
using Evlefen.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.AlertWithMultipleButtons))]
namespace Evlefen
{
    public class AlertWithMultipleButtons : IAlertWithMultipleButtons
    {
        public Task<string> Display(string title, string message, string firstButton, string secondButton, string cancel) =>
            Application.Current.MainPage.DisplayActionSheet(title + "\n" + message, cancel, null, firstButton, secondButton);
    }
}
