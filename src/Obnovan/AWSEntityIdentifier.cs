/*
 * Empty Unity component with no fields or methods, so its presence on a GameObject is all it
 * carries.
 */
namespace Obnovan
{
    public class AWSEntityIdentifier : UnityEngine.MonoBehaviour
    {

    }
}
