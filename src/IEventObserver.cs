/// <summary>
/// Implement this interface in the MonoBehavior scripts that should listen to player input.
/// 
/// A class that implements this interface can also implement "IExtendedEventObserver" to receive
/// long presses, double presses and drags in addition to presses and releases.
/// 
/// </summary>
public interface IEventObserver {
    void OnPress();
    void OnRelease();
}

/// <summary>
/// Adds long press, double press and horizontal drags to the basic press and release events.
/// </summary>
public interface IExtendedEventObserver : IEventObserver {
    void OnLongPress();
    void OnDoublePress();
    void OnDragLeft();
    void OnDragRight();
}
