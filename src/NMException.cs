using System;

/// <summary>
/// Error thrown when a resource the UI needs cannot be found.
/// </summary>
public class NMException : Exception
{
    public NMException(string message) : base(message)
    {
    }
}
