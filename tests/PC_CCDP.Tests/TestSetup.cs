using Xunit;

// The program keeps its settings, caches and device link in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
