// Stand-in for Unity UI Toolkit (UnityEngine.UIElements): the namespace is imported by the game, no type of it is used.
namespace UnityEngine.UIElements { }
