// The app keeps its platform, app type, window and database getter in statics, as on a device; the
// tests set them the way the start does, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
