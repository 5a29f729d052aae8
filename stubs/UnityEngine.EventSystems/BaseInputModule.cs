// Stand-in for UnityEngine.EventSystems: base of input modules (the input system's UI module derives from it).
namespace UnityEngine.EventSystems
{
    public abstract class BaseInputModule : MonoBehaviour
    {
    }
}
