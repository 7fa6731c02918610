// The app keeps its environment in process-wide statics (AppEnvironment, WJOperatingSystem.Current,
// AppType.Current, Screen.MainScreen) that the start and many tests set; tests of different
// collections running at once would read each other's half-set environment.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
