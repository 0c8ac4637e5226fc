/*
 * Runs a command when an event, found by name through reflection, fires on the view. On attach it
 * finds the event on the view's runtime type, builds a delegate of that event's handler type bound
 * to OnEvent, and subscribes it. On detach it removes that same stored delegate. The binding
 * context follows the view so that Command can be bound.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Evlefen.Behaviors
{
    /// <summary>
    /// Runs Command when the named event of the attached view fires, passing the event args.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        EventInfo eventInfo;
        Delegate handler;

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BindingContextChanged += OnBindingContextChanged;
            BindingContext = bindable.BindingContext;
            // EventName must name an event of the view's runtime type, because GetRuntimeEvent
            // returns null for a name it does not find.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            // CreateDelegate retypes OnEvent to the event's own handler type, so events whose
            // argument type derives from EventArgs can be hooked.
            handler = new EventHandler<EventArgs>(OnEvent).GetMethodInfo().CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            // The delegate removed must be the same instance that was added, which is why it is
            // kept in a field.
            eventInfo.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = ((View)sender).BindingContext;

        void OnEvent(object sender, EventArgs e)
        {
            // Passes the event args as the parameter to both CanExecute and Execute.
            if (Command != null && Command.CanExecute(e))
                Command.Execute(e);
        }
    }
}
