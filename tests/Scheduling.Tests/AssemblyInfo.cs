using Xunit;

// The platform stand-in is one runtime per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
