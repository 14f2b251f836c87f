using Xunit;

// The apps keep their state in statics (ApplicationController, ServiceProxy), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
