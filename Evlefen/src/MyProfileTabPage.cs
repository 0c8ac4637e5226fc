namespace Evlefen
{
    /// <summary>
    /// The profile as the landing page's "My Profile" button opens it: the same content as
    /// MyProfilePage.
    /// </summary>
    public class MyProfileTabPage : MyProfilePage
    {
    }
}
