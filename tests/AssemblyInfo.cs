using Xunit;

// The program's hub (ScriptController.Current) and settings are one static instance per process, and the windows and
// controls under test subscribe to it: test classes run one after another, not side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
