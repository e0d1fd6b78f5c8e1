/*
 * Delegate receiving an int index and a Texture2D, returning nothing.
 */
using UnityEngine;

public delegate void DownloadComplete(int index, Texture2D texture);
