// Stand-in for Febucci.UI (Text Animator): the per-character typewriter component.
namespace Febucci.UI
{
    public class TypewriterByCharacter : Core.TypewriterCore
    {
    }
}
