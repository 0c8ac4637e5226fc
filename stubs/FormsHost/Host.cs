// Stand-in for the phone that runs the Xamarin.Forms app: it starts the app, sends Appearing/Disappearing,
// keeps the modal stack, answers alerts, action sheets and prompts from the user, keeps the pack reminders the
// app schedules, shows the current page as text, and turns the user's commands (tap, type, pick, back, ...)
// into what a touch would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Evlefen;
using Evlefen.DependencyServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    public class Host : INavigation
    {
        public static Host Current { get; private set; }
        static bool platformReady;

        TextWriter output;
        public UiContext Ui { get; } = new UiContext();
        public Application App { get; private set; }
        public bool Verbose { get; set; }
        public TimeSpan Patience { get; set; } = TimeSpan.FromSeconds(20);
        /// <summary>The app shows its progress indicator: it is still working, even on a task nobody awaits.</summary>
        public bool Busy { get; set; }

        readonly List<Page> modals = new List<Page>();
        readonly HashSet<Page> appeared = new HashSet<Page>();
        readonly Queue<object> dialogs = new Queue<object>();
        readonly Dictionary<CollectionView, List<View>> itemViews = new Dictionary<CollectionView, List<View>>();
        readonly Dictionary<string, LocalNotificationModel> reminders = new Dictionary<string, LocalNotificationModel>();
        Page lastScreen;

        public Host(TextWriter output)
        {
            this.output = output;
            Current = this;
        }

        public void Print(string line) => output.WriteLine(line);
        public void Log(string line) { if (Verbose) output.WriteLine(line); }

        static void InitPlatform()
        {
            if (platformReady)
                return;
            platformReady = true;
            // On a phone, Forms.Init sets the platform services, device info and idiom; here the
            // host's own classes fill those places, and only once per process.
            Device.PlatformServices = new PlatformServices(typeof(App).Assembly, typeof(Host).Assembly);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            DependencyService.Register<IToastService, DeviceUi>();
            DependencyService.Register<IStatusBarColor, DeviceUi>();
            DependencyService.Register<IProgressService, DeviceUi>();
            DependencyService.Register<Evlefen.DependencyServices.INativeHttpClientService, HostHttp>();
            Xamarin.Forms.Internals.Log.Listeners.Add(new DelegateLogListener((c, m) => Current?.Log($"[{c}] {m}")));
            Xamarin.Essentials.DeviceLog.Recorded += a => Current?.Print(a);
            Microsoft.AppCenter.AppCenterLog.Written += e => { if (e.StartsWith("error")) Current?.Print("app center " + e); else Current?.Log("app center " + e); };
        }

        /// <summary>Starts the app as the phone would and waits until it is idle.</summary>
        public void Start(Func<Application> createApp)
        {
            SynchronizationContext.SetSynchronizationContext(Ui);
            InitPlatform();
            // A phone shows a native dialog for these; here each one is only printed and queued,
            // and the app's awaiting task stays open until an answer command calls SetResult on
            // it.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Ask(a, $"alert: {a.Title}: {a.Message} {Buttons(a.Accept, a.Cancel)}"));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Ask(a, $"action sheet: {a.Title} {Buttons(a.Buttons.Concat(new[] { a.Destruction, a.Cancel }).ToArray())}"));
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) => Ask(a, $"prompt: {a.Title}: {a.Message} {Buttons(a.Accept, a.Cancel)}"));
            MessagingCenter.Subscribe<Page, bool>(this, Page.BusySetSignalName, (p, busy) => Log(busy ? "busy" : "not busy"));
            MessagingCenter.Subscribe<ILocalNotifications, LocalNotificationModel>(this, LocalNotifications.ScheduledSignalName, (s, r) =>
            {
                reminders[r.Pack] = r;
                Print($"reminder {r.Pack} every day at {DateTime.Today + r.Time:hh:mm tt}");
            });
            MessagingCenter.Subscribe<ILocalNotifications, string>(this, LocalNotifications.CancelledSignalName, (s, pack) =>
            {
                if (reminders.Remove(pack))
                    Print($"reminder {pack} cancelled");
            });
            App = createApp();
            App.DescendantAdded += (s, e) => Enable(e.Element);
            Enable(App);
            // The app's modal pushes and pops come to this host in place of the platform.
            App.NavigationProxy.Inner = this;
            Settle();
            lastScreen = Screen();
        }

        /// <summary>Ends this run: the next host may start another app in the process.</summary>
        public void Stop()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            MessagingCenter.Unsubscribe<Page, bool>(this, Page.BusySetSignalName);
            MessagingCenter.Unsubscribe<ILocalNotifications, LocalNotificationModel>(this, LocalNotifications.ScheduledSignalName);
            MessagingCenter.Unsubscribe<ILocalNotifications, string>(this, LocalNotifications.CancelledSignalName);
            Application.Current = null;
            Current = null;
        }

        static string Buttons(params string[] names) => string.Join(" ", names.Where(n => !string.IsNullOrEmpty(n)).Select(n => "[" + n + "]"));

        void Ask(object dialog, string text)
        {
            dialogs.Enqueue(dialog);
            Print(text);
        }

        static readonly ConditionalWeakTable<NavigationPage, object> animated = new ConditionalWeakTable<NavigationPage, object>();

        static void Enable(Element element)
        {
            // On a phone, a renderer sets IsPlatformEnabled when it is made; here no renderer
            // exists, so every element is enabled as it enters the tree, and each page again when
            // it appears.
            if (element is VisualElement visual)
                visual.IsPlatformEnabled = true;
            if (element is IScrollViewController scroll)
            {
                scroll.ScrollToRequested -= Scrolled;
                scroll.ScrollToRequested += Scrolled;
            }
            // A phone animates a pop: the page leaves the stack after PopAsync returns, so a second PopAsync
            // made at once through the same page's Navigation still reaches the NavigationPage.
            if (element is NavigationPage navigation && !animated.TryGetValue(navigation, out _))
            {
                animated.Add(navigation, null);
                ((INavigationPageController)navigation).PopRequested += (s, e) =>
                {
                    var done = new TaskCompletionSource<bool>();
                    // No animation time passes: the pop task completes on the next round of the Ui
                    // loop.
                    Current.Ui.Post(_ => done.SetResult(true), null);
                    e.Task = done.Task;
                };
            }
            foreach (var child in element.LogicalChildren)
                Enable(child);
        }

        // A scroll view scrolls at once: the position is set and the scroll reported finished.
        static void Scrolled(object sender, ScrollToRequestedEventArgs e)
        {
            var scroll = (IScrollViewController)sender;
            scroll.SetScrolledPosition(e.ScrollX, e.ScrollY);
            scroll.SendScrollFinished();
        }

        /// <summary>Runs the app's queued work until it waits for the user or has nothing left to do.</summary>
        public void Settle()
        {
            var deadline = DateTime.UtcNow + Patience;
            while (true)
            {
                // Unlike a phone, nothing runs between commands: queued work, Appearing and
                // Disappearing happen only inside Settle, which Start and every command except an
                // empty one call.
                if (Ui.RunOnce(TimeSpan.FromMilliseconds(30)))
                    continue;
                if (UpdateAppearing())
                    continue;
                // A queued dialog ends the wait at once, since only the user's answer command can
                // let the app go on.
                if (dialogs.Count > 0 || (Ui.Running == 0 && !Busy))
                    break;
                if (DateTime.UtcNow > deadline)
                {
                    Print("(the app is still working)");
                    break;
                }
            }
            var screen = Screen();
            if (screen != lastScreen && screen != null && lastScreen != null)
                Print("== " + Describe(screen) + " ==");
            lastScreen = screen ?? lastScreen;
        }

        // The pages on screen, outermost first: the top modal page or the main page, and the pages they show.
        List<Page> Chain()
        {
            var chain = new List<Page>();
            void Add(Page page)
            {
                if (page == null)
                    return;
                chain.Add(page);
                switch (page)
                {
                    case NavigationPage navigation: Add(navigation.CurrentPage); break;
                    case TabbedPage tabs: Add(tabs.CurrentPage); break;
                    case MasterDetailPage flyout:
                        Add(flyout.Detail);
                        if (flyout.IsPresented)
                            Add(flyout.Master);
                        break;
                }
            }
            Add(modals.Count > 0 ? modals[modals.Count - 1] : App?.MainPage);
            return chain;
        }

        bool UpdateAppearing()
        {
            var chain = Chain();
            bool changed = false;
            foreach (var page in appeared.Where(p => !chain.Contains(p)).ToList())
            {
                appeared.Remove(page);
                // A phone sends these as pages change; here they follow the difference between the
                // chain of pages and the set already sent, with Disappearing first, so a page that
                // stays on screen gets neither event again.
                page.SendDisappearing();
                changed = true;
            }
            foreach (var page in chain.Where(p => !appeared.Contains(p)))
            {
                appeared.Add(page);
                Enable(page);
                page.SendAppearing();
                changed = true;
            }
            return changed;
        }

        /// <summary>The page the user looks at: the innermost page on screen (the menu while it is open).</summary>
        public Page Screen() => Chain().LastOrDefault(p => !(p is NavigationPage || p is TabbedPage || p is MasterDetailPage));

        static string Describe(Page page) => page.GetType().Name + (string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"");

        // ---- what is on screen ----

        /// <summary>Each visible element of the screen with what it shows.</summary>
        public IEnumerable<(Element element, string text)> Visible()
        {
            var list = new List<(Element, string)>();
            var screen = Screen();
            if (screen != null)
                Walk(screen, list);
            return list;
        }

        void Walk(Element element, List<(Element, string)> list)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                list.AddRange(OpenDialogs(element));
                return;
            }
            var text = TextOf(element);
            if (text != null)
                list.Add((element, text));
            switch (element)
            {
                case ListView listView:
                    int index = 0;
                    foreach (var cell in Rows(listView))
                    {
                        list.Add((cell, $"row {index++}:"));
                        if (cell is ViewCell viewCell && viewCell.View != null)
                            Walk(viewCell.View, list);
                        else if (cell is TextCell textCell)
                            list.Add((cell, "  TextCell: " + textCell.Text + (string.IsNullOrEmpty(textCell.Detail) ? "" : " " + textCell.Detail)));
                    }
                    return;
                case CollectionView collection:
                    WalkHeaderOrFooter(collection, collection.Header, list);
                    int item = 0;
                    foreach (var view in ItemViews(collection))
                    {
                        list.Add((view, $"item {item++}:"));
                        Walk(view, list);
                    }
                    WalkHeaderOrFooter(collection, collection.Footer, list);
                    return;
            }
            foreach (var child in element.LogicalChildren.ToList())
                Walk(child, list);
        }

        // A header or footer view is shown with the list's binding context, as a platform list shows it.
        void WalkHeaderOrFooter(CollectionView collection, object content, List<(Element, string)> list)
        {
            if (!(content is View view))
                return;
            if (view.Parent == null)
            {
                view.Parent = collection;
                Enable(view);
            }
            Walk(view, list);
        }

        // A date picker whose dialog is open (Show) shows that dialog over the page, even when the picker itself is hidden.
        static IEnumerable<(Element, string)> OpenDialogs(Element element) =>
            (element is CustomDateTimePicker { Show: true } ? new[] { (element, TextOf(element) + " (dialog open)") } : Enumerable.Empty<(Element, string)>())
                .Concat(element.LogicalChildren.ToList().SelectMany(OpenDialogs));

        static string TextOf(Element element)
        {
            string name = string.IsNullOrEmpty(element.StyleId) ? "" : " #" + element.StyleId;
            string tap = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() ? " (tap)" : "";
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                    return string.IsNullOrEmpty(text) && name == "" && tap == "" ? null : $"Label{name}{tap}: {text}";
                case Button button: return $"Button{name}: [{button.Text}]";
                case Entry entry: return $"Entry{name}: {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? new string('*', entry.Text.Length) : entry.Text)} ({entry.Placeholder})";
                case Editor editor: return $"Editor{name}: {editor.Text} ({editor.Placeholder})";
                case SearchBar search: return $"SearchBar{name}: {search.Text} ({search.Placeholder})";
                case Switch toggle: return $"Switch{name}: {(toggle.IsToggled ? "on" : "off")}";
                case CheckBox check: return $"CheckBox{name}: {(check.IsChecked ? "checked" : "unchecked")}";
                case Picker picker: return $"Picker{name}: {picker.SelectedItem ?? (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : picker.Title)} of {picker.Items.Count}";
                case DatePicker date: return $"{element.GetType().Name}{name}: {date.Date:d}";
                case Xamarin.Forms.TimePicker time: return $"TimePicker{name}: {time.Time}";
                case WebView web: return $"WebView{name}: {(web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? "html, " + html.Html?.Length + " characters" : "")}";
                case Xamarin.Plugin.Calendar.Controls.Calendar calendar: return $"Calendar{name}: {calendar.ShownMonth:MMMM yyyy}, from {calendar.MinimumDate:d}, selected {calendar.SelectedDate:d}";
                case ImageButton imageButton: return $"ImageButton{name}";
                case View other when tap != "" || (name != "" && other is Layout == false && other.GetType().Namespace?.StartsWith("Xamarin.Forms") == false):
                    return $"{other.GetType().Name}{name}{tap}";
            }
            return null;
        }

        static IEnumerable<Cell> Rows(ListView listView)
        {
            var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            if (!listView.IsGroupingEnabled)
            {
                for (int i = 0; i < items.Count; i++)
                    yield return items[i];
                yield break;
            }
            for (int g = 0; g < items.Count; g++)
            {
                var group = items.GetGroup(g);
                yield return group.HeaderContent;
                for (int i = 0; i < group.Count; i++)
                    yield return group[i];
            }
        }

        // A CollectionView makes no item views by itself: the host makes one per item from its template.
        List<View> ItemViews(CollectionView collection)
        {
            var items = collection.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // A platform list recycles views as it scrolls; here all item views are made at once
            // and kept while the items stay the same in the same order, and any change rebuilds
            // every view.
            if (itemViews.TryGetValue(collection, out var views) && views.Select(v => v.BindingContext).SequenceEqual(items))
                return views;
            views = new List<View>();
            foreach (var item in items)
            {
                var template = collection.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, collection) : collection.ItemTemplate;
                var view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
                view.BindingContext = item;
                view.Parent = collection;
                Enable(view);
                views.Add(view);
            }
            itemViews[collection] = views;
            return views;
        }

        public void Show()
        {
            var screen = Screen();
            var lines = new List<string> { screen == null ? "(nothing on screen)" : "== " + Describe(screen) + " ==" };
            var tabs = Chain().OfType<TabbedPage>().LastOrDefault();
            if (tabs != null)
                lines.Add("tabs: " + string.Join(" ", tabs.Children.Select(c => c == tabs.CurrentPage ? "[" + c.Title + "]" : c.Title)));
            lines.AddRange(Visible().Select(v => v.text));
            lines.AddRange(dialogs.Select(d => "(waiting for an answer to the " + d.GetType().Name.Replace("Arguments", "").ToLowerInvariant() + ")"));
            Print(string.Join(Environment.NewLine, lines));
        }

        // ---- the user's commands ----

        /// <summary>Runs one command line and returns what the host printed meanwhile.</summary>
        public string Do(string line)
        {
            var saved = output;
            var captured = new StringWriter();
            output = new TeeWriter(saved, captured);
            try
            {
                Execute(line);
            }
            catch (Exception e) when (!(e is OutOfMemoryException))
            {
                Print("error: " + e.Message);
            }
            finally
            {
                output = saved;
            }
            return captured.ToString();
        }

        void Execute(string line)
        {
            var parts = line.Trim().Split(' ', 2);
            string verb = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (verb)
            {
                case "": return;
                case "show": Settle(); Show(); return;
                case "tap": Tap(rest); break;
                case "type":
                    {
                        var (input, text) = Target<InputView>(rest);
                        input.Text = text;
                        break;
                    }
                case "pick":
                    {
                        // What is on screen only: a visible picker, or an open date dialog (shown even when its page hides it).
                        var (picker, item) = Target<View>(rest);
                        Pick(picker, item);
                        break;
                    }
                case "back": Back(); break;
                case "answer": Answer(rest); break;
                case "tab":
                    {
                        var tabs = Chain().OfType<TabbedPage>().LastOrDefault() ?? throw new ArgumentException("no tabs on screen");
                        tabs.CurrentPage = tabs.Children.FirstOrDefault(c => string.Equals(c.Title, rest, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("no tab " + rest);
                        break;
                    }
                case "menu":
                    (Chain().OfType<MasterDetailPage>().LastOrDefault() ?? throw new ArgumentException("no menu on screen")).IsPresented = true;
                    break;
                default: throw new ArgumentException("unknown command " + verb);
            }
            Settle();
        }

        // What the user means by a name or a text: exact matches first (same case, then any case), else a part of a text.
        List<Element> Find(string target, bool exactOnly = false)
        {
            // "Entry @2": the second of the elements that "Entry" finds, in screen order (for rows that look alike).
            var nth = System.Text.RegularExpressions.Regex.Match(target, @"^(.+) @(\d+)$");
            if (nth.Success)
                return Find(nth.Groups[1].Value).Skip(int.Parse(nth.Groups[2].Value) - 1).Take(1).ToList();
            var visible = Visible().ToList();
            var found = new List<Element>();
            foreach (var comparison in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
            {
                bool Named(Element e) => string.Equals(e.StyleId, target, comparison) || string.Equals(e.ClassId, target, comparison) || string.Equals(e.AutomationId, target, comparison);
                bool Shows(string text) => text.EndsWith(": " + target, comparison) || text.EndsWith("[" + target + "]", comparison) || text.Contains("(" + target + ")", comparison);
                found.AddRange(visible.Where(v => Named(v.element) || Shows(v.text)).Select(v => v.element));
            }
            if (found.Count == 0 && !exactOnly)
                found.AddRange(visible.Where(v => v.text.Contains(target, StringComparison.OrdinalIgnoreCase) && !v.text.StartsWith("row ") && !v.text.StartsWith("item ")).Select(v => v.element));
            return found.Distinct().ToList();
        }

        // "type <name> <text>" and "pick <name> <item>": the longest leading words that name such an element.
        (T element, string value) Target<T>(string rest) where T : Element
        {
            var words = rest.Split(' ');
            for (int k = words.Length; k >= 1; k--)
            {
                var element = Find(string.Join(" ", words.Take(k)), exactOnly: true).OfType<T>().FirstOrDefault();
                if (element != null)
                    return (element, string.Join(" ", words.Skip(k)));
            }
            return (Find(words[0]).OfType<T>().FirstOrDefault() ?? throw new ArgumentException("no such field: " + rest), string.Join(" ", words.Skip(1)));
        }

        void Tap(string target)
        {
            var candidates = Find(target);
            if (candidates.Count == 0)
                throw new ArgumentException("nothing to tap: " + target);
            foreach (var candidate in candidates)
                if (TapOn(candidate))
                    return;
            throw new ArgumentException("not tappable: " + target);
        }

        bool TapOn(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                switch (e)
                {
                    // Buttons get SendClicked without a check of IsEnabled or of any overlay,
                    // which a real touch would meet.
                    case Button button: button.SendClicked(); return true;
                    case ImageButton imageButton: imageButton.SendClicked(); return true;
                    // A tap flips the value directly, as the platform control would on a touch.
                    case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return true;
                    case CheckBox check: check.IsChecked = !check.IsChecked; return true;
                    case Label label when label.FormattedText?.Spans.Any(s => s.GestureRecognizers.Any()) == true:
                        foreach (var span in label.FormattedText.Spans.Where(s => s.GestureRecognizers.Any()))
                            foreach (var g in span.GestureRecognizers.OfType<TapGestureRecognizer>())
                                g.SendTapped(label);
                        return true;
                    case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                        foreach (var g in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                            g.SendTapped(view);
                        return true;
                    case Cell cell when cell.Parent is ListView listView:
                        var rows = Rows(listView).ToList();
                        listView.NotifyRowTapped(rows.IndexOf(cell), cell);
                        return true;
                    case View item when item.Parent is CollectionView collection:
                        // A tap here always sets SelectedItem, whatever SelectionMode the
                        // collection has; on a phone a collection with SelectionMode None selects
                        // nothing.
                        collection.SelectedItem = item.BindingContext;
                        return true;
                }
                if (e is Page)
                    break;
            }
            // A text beside the one button of its row (a check box and its text) taps that button.
            for (var e = element.Parent; e is Layout; e = e.Parent)
            {
                var buttons = Descendants(e).OfType<Button>().Where(b => b.IsVisible).ToList();
                if (buttons.Count == 1)
                {
                    buttons[0].SendClicked();
                    return true;
                }
                if (buttons.Count > 1)
                    break;
            }
            return false;
        }

        static IEnumerable<Element> Descendants(Element element) => element.LogicalChildren.SelectMany(c => new[] { c }.Concat(Descendants(c)));

        void Pick(Element element, string value)
        {
            switch (element)
            {
                case Picker picker:
                    // The picker opens (Focused), the user chooses once its items are there, and it closes (Unfocused).
                    ((IVisualElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
                    Settle();
                    int index = picker.Items.ToList().FindIndex(i => string.Equals(i, value, StringComparison.OrdinalIgnoreCase));
                    if (index >= 0)
                        picker.SelectedIndex = index;
                    ((IVisualElementController)picker).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                    if (index < 0)
                        throw new ArgumentException("no item " + value);
                    break;
                case CustomDateTimePicker dateTime: dateTime.SelectDate(DateTime.Parse(value)); break;
                case DatePicker date: date.Date = DateTime.Parse(value); break;
                case Xamarin.Forms.TimePicker time: time.Time = TimeSpan.Parse(value); break;
                case Xamarin.Plugin.Calendar.Controls.Calendar calendar: calendar.TapDay(DateTime.Parse(value)); break;
            }
        }

        /// <summary>The hardware back button.</summary>
        void Back()
        {
            var root = modals.Count > 0 ? modals[modals.Count - 1] : App.MainPage;
            // If the page does not handle the button and no modal is open, Android would close the
            // app's activity; here only a line is printed and the app goes on.
            if (root.SendBackButtonPressed())
                return;
            if (modals.Count > 0)
                PopModalAsync();
            else
                Print("(the app goes to the background)");
        }

        void Answer(string rest)
        {
            if (dialogs.Count == 0)
                throw new ArgumentException("no question is open");
            var args = rest.Split(' ', 2);
            string button = args[0], text = args.Length > 1 ? args[1] : "";
            bool Is(string name) => string.Equals(name, button, StringComparison.OrdinalIgnoreCase) || string.Equals(name, rest, StringComparison.OrdinalIgnoreCase);
            switch (dialogs.Peek())
            {
                case AlertArguments alert when Is(alert.Accept) || Is(alert.Cancel):
                    dialogs.Dequeue();
                    // A button whose name is empty or null cannot count as accept, so an alert
                    // with only a cancel button always gives false.
                    alert.SetResult(Is(alert.Accept) && !string.IsNullOrEmpty(alert.Accept));
                    break;
                case ActionSheetArguments sheet:
                    var choice = sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).FirstOrDefault(b => Is(b)) ?? throw new ArgumentException("no button " + rest);
                    dialogs.Dequeue();
                    sheet.SetResult(choice);
                    break;
                case PromptArguments prompt when Is(prompt.Accept) || Is(prompt.Cancel):
                    dialogs.Dequeue();
                    prompt.SetResult(Is(prompt.Accept) ? text : null);
                    break;
                default: throw new ArgumentException("no button " + button);
            }
        }

        // ---- modal navigation, which the app hands to the platform ----

        public IReadOnlyList<Page> ModalStack => modals;
        /// <summary>
        /// Always empty: pages inside a NavigationPage are pushed by that page's own navigation,
        /// and this host keeps only the modal stack.
        /// </summary>
        public IReadOnlyList<Page> NavigationStack => new List<Page>();
        public Task PushModalAsync(Page page) => PushModalAsync(page, true);
        public Task PushModalAsync(Page page, bool animated)
        {
            // The animated flag is ignored and the page joins the stack at once; it gets Appearing
            // only at the next Settle, when it heads the chain.
            Enable(page);
            page.DescendantAdded += (s, e) => Enable(e.Element);
            modals.Add(page);
            return Task.CompletedTask;
        }
        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            var page = modals.LastOrDefault();
            if (page != null)
                modals.RemoveAt(modals.Count - 1);
            return Task.FromResult(page);
        }
        /// <summary>
        /// Non-modal navigation is not supported here and throws NotSupportedException.
        /// </summary>
        public void InsertPageBefore(Page page, Page before) => throw new NotSupportedException();
        public Task<Page> PopAsync() => throw new NotSupportedException();
        public Task<Page> PopAsync(bool animated) => throw new NotSupportedException();
        public Task PopToRootAsync() => throw new NotSupportedException();
        public Task PopToRootAsync(bool animated) => throw new NotSupportedException();
        public Task PushAsync(Page page) => throw new NotSupportedException();
        public Task PushAsync(Page page, bool animated) => throw new NotSupportedException();
        public void RemovePage(Page page) => throw new NotSupportedException();

        class TeeWriter : TextWriter
        {
            readonly TextWriter a, b;
            public TeeWriter(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
            public override System.Text.Encoding Encoding => a.Encoding;
            /// <summary>
            /// Other writes, such as WriteLine with no argument, go through TextWriter's own
            /// methods down to Write(char), so both writers receive them.
            /// </summary>
            public override void Write(char value) { a.Write(value); b.Write(value); }
            public override void WriteLine(string value) { a.WriteLine(value); b.WriteLine(value); }
        }
    }
}
