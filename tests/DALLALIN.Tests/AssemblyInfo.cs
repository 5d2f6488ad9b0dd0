// The app keeps its caches and session in static classes, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
