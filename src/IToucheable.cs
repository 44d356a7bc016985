
/// <summary>
/// An object that reacts when a touch's ray hits it; ControlIntputs calls it with the touch's finger.
/// </summary>
public interface IToucheable
{
    void HasPressed(int idFinger = 0);
}
