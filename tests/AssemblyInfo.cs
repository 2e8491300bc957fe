// WinForms under Mono keeps one X connection and its forms to the thread that made them: the tests
// run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
