/*
 * Parameterless void delegate type, with nothing passed or returned.
 */
using UnityEngine;

public delegate void CompletedCallback();
