/*
 * Slides the pop-up's scroll view up by a top margin of -150 while the comment box has focus, and
 * back to 0 when it loses focus. Each slide runs as a named animation on the scroll view at a 30
 * ms frame rate.
 */
using Evlefen.BusinessObjects.Model.Cancellation;
using Evlefen.DependencyInjection;
using Evlefen.ViewModels;
using System;
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Evlefen.Views.CancellationPopUp
{
    [ExcludeFromCodeCoverage]
    public partial class CancellationReasonPopUp : ContentPage
    {
        void CommentsText_Focused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            var animation = new Xamarin.Forms.Animation(v => BackgroundScrollView.Margin = new Thickness(0, v, 0, 0), 0, -150);
            animation.Commit(BackgroundScrollView, "SlideUp", 30);
        }

        void CommentsText_Unfocused(System.Object sender, Xamarin.Forms.FocusEventArgs e)
        {
            var animation = new Xamarin.Forms.Animation(v => BackgroundScrollView.Margin = new Thickness(0, v, 0, 0), -150, 0);
            animation.Commit(BackgroundScrollView, "SlideDown", 30);
        }
    }
}
