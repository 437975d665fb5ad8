/// <summary>
/// A saved part of the player's data.
/// </summary>
public interface IDataManager
{
    void Load();
    void Save();
    void Remove();
}
