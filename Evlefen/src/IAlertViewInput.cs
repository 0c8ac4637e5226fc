/*
 * Contract for showing an alert with a text field, reporting back a flag and the entered string.
 */
using System;

namespace Evlefen
{
    public interface IAlertViewInput
    {
        void ShowTextFieldAlert(string message, string hintMessage, string cancelBtn, string okBtn, int lines, Action<bool,string> selectionAction);
    }
}
