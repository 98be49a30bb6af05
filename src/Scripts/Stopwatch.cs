/*
 * Extends the system Stopwatch with a single call that zeroes elapsed time and restarts timing.
 */
using UnityEngine;

public class Stopwatch : System.Diagnostics.Stopwatch
{
    public void ResetAndStart()
    {
        Reset();
        Start();
    }
}
