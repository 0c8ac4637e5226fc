/*
 * Declares an awaitable alert with a title, a message and three button labels.
 */
using System.Threading.Tasks;

namespace Evlefen.DependencyServices
{
    public interface IAlertWithMultipleButtons
    {
        Task<string> Display(string title, string message, string firstButton, string secondButton, string cancel);
    }
}
