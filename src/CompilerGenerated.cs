/// <summary>
/// The callback types that serverScript's coroutines hand their answers to.
/// </summary>
public static class CompilerGenerated
{
    public delegate void IntCallback(int value);

    public delegate void StringCallback(string value);

    public delegate void VoidCallback();
}
