/*
 * Asks for one line of text in a prompt on the current page and hands the callback whether OK was
 * chosen and the text entered.
 */
using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(Evlefen.AlertViewInput))]
namespace Evlefen
{
    public class AlertViewInput : IAlertViewInput
    {
        public async void ShowTextFieldAlert(string message, string hintMessage, string cancelBtn, string okBtn, int lines, Action<bool, string> selectionAction)
        {
            string text = await Application.Current.MainPage.DisplayPromptAsync(string.Empty, message, okBtn, cancelBtn, hintMessage);
            selectionAction(text != null, text);
        }
    }
}
