using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Restores the level from player.json when Continue was chosen, and saves it there when the game
/// quits. Created after the level's other behaviours, so its Start runs after theirs.
/// </summary>
public class DataPersistenceManager : MonoBehaviour
{
    private GameData gameData;

    private string FilePath => Path.Combine(Application.persistentDataPath, "player.json");

    void Start()
    {
        if (GameMenu.loadGame && File.Exists(FilePath))
        {
            gameData = JsonUtility.FromJson<GameData>(File.ReadAllText(FilePath));
            foreach (IDataPersistence dataPersistence in FindObjectsOfType<MonoBehaviour>().OfType<IDataPersistence>())
            {
                dataPersistence.LoadData(gameData);
            }
        }
        else
        {
            Debug.Log("No save found, starting a new game.");
            gameData = new GameData();
        }
    }

    private void OnApplicationQuit()
    {
        foreach (IDataPersistence dataPersistence in FindObjectsOfType<MonoBehaviour>().OfType<IDataPersistence>())
        {
            dataPersistence.SaveData(ref gameData);
        }
        File.WriteAllText(FilePath, JsonUtility.ToJson(gameData));
    }
}
