/*
 * Generic delegate taking one value of type T and returning nothing.
 */
using UnityEngine;

public delegate void CallBack<T>(T t);
