using UnityEngine;
using NormeRio.Common;
using NormeRio.Variables;



namespace NormeRio.DataStorage
{
    /// <summary>
    /// Объект, содержащий данные о предмете.
    /// </summary>
    public class GameItem
    {
        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        string name; // название

        public GameItem(string n)
        {
            // Stored as given, without checks; null is accepted.
            name = n;
        }
    }
}
