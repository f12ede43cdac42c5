/*
 * Data for one notification: its text, either a readiness check or a display time, and whether it
 * jumps the queue. The isReady constructor leaves DisplayTime at 0 and DisplayImmediate false; the
 * others leave IsReady null, which makes the notifier wait on DisplayTime, 3 seconds by default.
 */
#region Usings

using System;
using UnityEngine;

#endregion

public class NotifierItem
{
    #region Constants
    private const float DEFAULT_DISPLAY_TIME = 3f;

    #endregion

    #region Public Variables

    public StringItem Text;
    public float DisplayTime;
    public bool DisplayImmediate;
    public Func<bool> IsReady;

    #endregion

    #region Contructors

    public NotifierItem(StringItem text, Func<bool> isReady)
    {
        this.Text = text;
        this.IsReady = isReady;
    }

    public NotifierItem(StringItem text)
        : this(text, DEFAULT_DISPLAY_TIME, false)
    {
    }

    public NotifierItem(StringItem text, float displayTime)
        : this(text, displayTime, false)
    {
    }

    public NotifierItem(StringItem text, float displayTime, bool displayImmediate)
    {
        this.Text = text;
        this.DisplayTime = displayTime;
        this.DisplayImmediate = displayImmediate;
    }

    #endregion
}
