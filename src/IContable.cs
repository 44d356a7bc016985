
/// <summary>
/// Called back by Utils.ControlCont when its countdown ends.
/// </summary>
public interface IContable
{
    void HasFinishedCount();
}
