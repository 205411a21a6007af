/// <summary>
/// The player's save data, held by RushGameManager.
/// </summary>
[System.Serializable]
public class RushCatSaveData
{
}
