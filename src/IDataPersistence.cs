/// <summary>
/// Implemented by the level's scripts whose state is saved to and restored from GameData.
/// </summary>
public interface IDataPersistence
{
    void LoadData(GameData data);

    void SaveData(ref GameData data);
}
