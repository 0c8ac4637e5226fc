using System;
using Evlefen;
using Evlefen.Behaviors;
using Xamarin.Forms;
using Xunit;

namespace Evlefen.Tests
{
    public class BehaviorTests
    {
        // The search commands of AddToPack and Medications cast their parameter to TextChangedEventArgs.
        [Fact]
        public void EventToCommandPassesTheEventArgsToTheCommand()
        {
            object received = null;
            var entry = new CustomEntry();
            entry.Behaviors.Add(new EventToCommandBehavior { EventName = "TextChanged", Command = new Command(o => received = o) });

            entry.Text = "vit";

            Assert.Equal("vit", Assert.IsType<TextChangedEventArgs>(received).NewTextValue);
        }

        // A survey answer keeps to the question's bounds and to digits.
        [Fact]
        public void SurveyEntryKeepsDigitsWithinBounds()
        {
            var entry = new CustomEntry();
            entry.Behaviors.Add(new NumericValidationBehavior());
            entry.Behaviors.Add(new EntryIntValueBehavior { MinValue = 1, MaxValue = 10 });

            entry.Text = "4a";
            Assert.Equal("4", entry.Text);
            entry.Text = "42";
            Assert.Equal("10", entry.Text);
        }
    }
}
