/// <summary>
/// Base of a module: holds the service of type T that the module forwards its calls to.
/// (Module.cs holds the unrelated static class Module with the main command IDs.)
/// </summary>
public class Module<T> where T : new()
{
    protected T service = new T();
}
