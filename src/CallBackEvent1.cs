using System;

/// <summary>
/// Holds one multicast callback. Anyone can subscribe, but only derived classes can unsubscribe.
/// </summary>
public class CallBackEvent1
{
    public delegate void delegate1(object obj);

    public CallBackEvent1()
    {
        _CallBackEvent1 = null;
    }

    public void add_EventHandler(CallBackEvent1.delegate1 handler)
    {
        _CallBackEvent1 = (CallBackEvent1.delegate1)Delegate.Combine(_CallBackEvent1, handler);
        GC.KeepAlive(this);
    }

    protected void remove_EventHandler(CallBackEvent1.delegate1 handler)
    {
        _CallBackEvent1 = (CallBackEvent1.delegate1)Delegate.Remove(_CallBackEvent1, handler);
        GC.KeepAlive(this);
    }

    // The "+=" form of add_EventHandler, on the same handler list. C# reserves add_EventHandler for
    // an event of this name, so it is a property, and "-=" through it is not limited to derived classes.
    public CallBackEvent1.delegate1 EventHandler
    {
        get { return _CallBackEvent1; }
        set { _CallBackEvent1 = value; GC.KeepAlive(this); }
    }

    public void raise_EventHandler(object obj)
    {
        // The local copy keeps a concurrent change to the field between the null check and the
        // call from leaving it null.
        CallBackEvent1.delegate1 callback = _CallBackEvent1;
        if (callback != null)
        {
            callback(obj);
        }
        GC.KeepAlive(this);
    }

    private CallBackEvent1.delegate1 _CallBackEvent1;
}
