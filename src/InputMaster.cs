/// <summary>
/// The class the engine generates from the game's input actions; the actions reach the scripts through
/// their CallbackContext methods.
/// </summary>
public class InputMaster
{
}
