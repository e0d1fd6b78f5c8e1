/// <summary>
/// Void generic delegates taking one, two or three typed arguments.
/// </summary>
public delegate void Callback<T> (T t);

public delegate void Callback<T, W> (T t, W w);

public delegate void Callback<T, W, S> (T t, W w, S s);
