/// <summary>
/// Own Unity helpers; ItemDragger imports the namespace.
/// </summary>
namespace UnityUtils
{
}
