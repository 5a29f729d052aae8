/// <summary>
/// NormeRio's shared variables; the game imports the namespace and uses none of its types yet.
/// </summary>
namespace NormeRio.Variables
{
}
