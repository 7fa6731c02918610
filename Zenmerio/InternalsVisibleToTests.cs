// The tests drive the calculator's screens (contexts, commands), which are internal, as the app does.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Zenmerio.Tests")]
