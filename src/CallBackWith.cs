/*
 * Void delegates taking no argument, or one ArrayList, int, object or generic value.
 */
using System.Collections;

public delegate void Callback();

public delegate void CallbackWithArray(ArrayList parameters);

public delegate void CallbackWithInt(int parameter);

public delegate void CallbackWithObject(object parameter);

public delegate void CallbackWith<T>(T parameter);
