
namespace Utils
{
    /// <summary>
    /// Takes the presses of the on-screen buttons, by the button's name (UpLeft, UpRight, DownLeft, DownRight).
    /// </summary>
    public interface IButtonPressedListener
    {
        void IsPressingButton(string buttonName);
    }
}
