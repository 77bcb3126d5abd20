/*
 * One-shot timer measured against Unity's Time.time: Reset records the start moment, and IsElapsed
 * compares the elapsed time with desiredTime. Start only calls Reset. Built with start false,
 * watchedTime stays 0, so timing counts from time 0.
 */
using UnityEngine;

public class SeldevelTimer
{
    #region Properties

    public float watchedTime { get; private set; }
    public float desiredTime { get; set; }

    public bool stop { get; private set; }

    #endregion

    #region Constructors

    public SeldevelTimer(float desiredTime, bool start = true)
    {
        this.desiredTime = desiredTime;
        if (start)
        {
            this.Start();
        }
    }

    #endregion

    #region Functionality

    public void Start()
    {
        this.Reset();
    }

    public void Reset()
    {
        this.stop = false;
        this.watchedTime = Time.time;
    }

    public void Reset(float desiredTime)
    {
        this.desiredTime = desiredTime;
        this.Reset();
    }

    /// <summary>
    /// Latches on success: with desiredTime 2 and a reset at Time.time 10, it returns true at 12
    /// and sets stop, then returns false on every later call until Reset clears stop.
    /// </summary>
    public bool IsElapsed()
    {
        if (!this.stop)
        {
            bool result = (Time.time - this.watchedTime) >= this.desiredTime;
            return this.stop = result;
        }
        else
            return false;
    }

    #endregion
}
