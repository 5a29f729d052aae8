using UnityEngine;

/// <summary>
/// A class to save the position of some named object, so that it may be restored when the save file is loaded.
/// </summary>
[System.Serializable]
public class SavedPosition
{
	public string ID;
	/// <summary>
	/// Only x and y are stored; restoring keeps the object's own z.
	/// </summary>
	public MyVec2 localPos;

	public SavedPosition(string ID, Vector2 localPos)
	{
		this.ID = ID;
		this.localPos = new MyVec2(localPos.x, localPos.y);
	}
	public void SetLocalPos(Vector2 pos)
	{
		localPos = new MyVec2(pos.x, pos.y);
	}
}
