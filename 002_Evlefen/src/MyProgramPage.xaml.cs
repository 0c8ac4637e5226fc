
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyProgramPage : Views.BaseContentPage
    {

    }
}
