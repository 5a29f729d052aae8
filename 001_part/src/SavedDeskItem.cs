/// <summary>
/// An owned item of the older desk, as written to the save file: the desk area it lies in
/// (-1 before it is placed) and where.
/// </summary>
[System.Serializable]
public class SavedDeskItem
{
    public int ID;
    public int parentID = -1;
    public MyVec2 localPos;

    public SavedDeskItem(int ID)
    {
        this.ID = ID;
    }
}
