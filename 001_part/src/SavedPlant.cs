/// <summary>
/// An owned plant of the older shop, as written to the save file: which shelf and where on it,
/// whether identified, and its label.
/// </summary>
[System.Serializable]
public class SavedPlant
{
    public int ID;
    public int shelfID;
    public MyVec2 localShelfPos;
    public bool identified;
    public string label = "";

    public SavedPlant(int ID)
    {
        this.ID = ID;
    }
}
