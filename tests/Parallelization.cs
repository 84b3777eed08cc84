// The screens are WinForms controls drawn with Mono's GDI+, which is not safe to use from several
// threads at once: the test classes run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
