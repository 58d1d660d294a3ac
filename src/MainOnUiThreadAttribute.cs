/*
 * Marker attribute with no members; only its presence carries meaning.
 */
namespace CSharpShellCore;

public class MainOnUiThreadAttribute : Attribute
{
}
