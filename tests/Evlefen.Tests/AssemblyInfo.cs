// Xamarin.Forms keeps its state in statics: one app per process, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
