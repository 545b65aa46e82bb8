using Xunit;

// The forms, the client's shared singletons and the stand-ins' ports are process-wide: run the test classes one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
