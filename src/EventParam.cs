/// <summary>
/// 事件参数：a value sent with an event
/// </summary>
public class EventParam
{
}

public class EventParam<T> : EventParam
{
    public T _value;

    public EventParam(T value)
    {
        _value = value;
    }
}
