// Stand-in for the UnbiasedTime plug-in (a cheat-proof clock): the system clock plus an offset the host may set.
using System;

public class UnbiasedTime
{
    static UnbiasedTime instance;
    public static UnbiasedTime Instance { get { if (instance == null) instance = new UnbiasedTime(); return instance; } }

    public TimeSpan offset;

    public DateTime Now() { return DateTime.Now + offset; }
}
