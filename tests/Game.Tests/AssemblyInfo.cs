using Xunit;

// The engine's scene is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
