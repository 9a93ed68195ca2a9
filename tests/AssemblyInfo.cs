using Xunit;

// Tests start stand-in servers on fixed loopback ports and open windows: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
