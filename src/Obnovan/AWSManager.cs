/*
 * Unity component holding a single flag; DisallowMultipleComponent blocks adding a second copy to
 * the same GameObject.
 */
namespace Obnovan
{
    [UnityEngine.DisallowMultipleComponent]
    public class AWSManager : UnityEngine.MonoBehaviour
    {

        /// <summary>
        /// Public, so Unity serializes it and the Inspector can change it; newly added components
        /// start with true.
        /// </summary>
        public bool drawGizmos = true;

    }
}
