/*
 * Attaches to an entry and clamps the parsed number on each text change. The bounds are bindable
 * properties that default to the full int range, so with neither set nothing is clamped.
 */
using Xamarin.Forms;

namespace Evlefen.Behaviors
{
    /// <summary>
    /// Keeps the entry's number between MinValue and MaxValue: a number past either bound is
    /// replaced by that bound.
    /// </summary>
    public class EntryIntValueBehavior : Behavior<Entry>
    {
        public static readonly BindableProperty MinValueProperty = BindableProperty.Create(nameof(MinValue), typeof(int), typeof(EntryIntValueBehavior), int.MinValue);
        public static readonly BindableProperty MaxValueProperty = BindableProperty.Create(nameof(MaxValue), typeof(int), typeof(EntryIntValueBehavior), int.MaxValue);

        public int MinValue { get => (int)GetValue(MinValueProperty); set => SetValue(MinValueProperty, value); }
        public int MaxValue { get => (int)GetValue(MaxValueProperty); set => SetValue(MaxValueProperty, value); }

        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnTextChanged;
            entry.BindingContextChanged += OnBindingContextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            entry.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(entry);
        }

        /// <summary>
        /// Keeps the behavior's binding context in step with the entry, so bindings on MinValue and
        /// MaxValue resolve against the entry's data.
        /// </summary>
        void OnBindingContextChanged(object sender, System.EventArgs e) => BindingContext = ((Entry)sender).BindingContext;

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that is not an int is left as typed. This includes empty text, a lone minus
            // sign and numbers beyond the int range.
            if (!int.TryParse(e.NewTextValue, out int value))
                return;
            // Setting Text raises TextChanged again, but the new value lies on a bound and is not
            // changed a second time. For example, with MaxValue 100, typing 150 sets the text to
            // 100.
            if (value > MaxValue)
                ((Entry)sender).Text = MaxValue.ToString();
            else if (value < MinValue)
                ((Entry)sender).Text = MinValue.ToString();
        }
    }
}
