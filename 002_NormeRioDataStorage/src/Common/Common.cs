/// <summary>
/// NormeRio's shared helpers; the game imports the namespace and uses none of its types yet.
/// </summary>
namespace NormeRio.Common
{
}
