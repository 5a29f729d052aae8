// Stand-in for UnityEngine: placeholder until the core lands.
namespace UnityEngine { }
