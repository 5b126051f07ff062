using Xunit;

// Mono 6.8 aborts now and then when test classes running side by side load the same assemblies at
// once, so the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
