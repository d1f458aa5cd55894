/*
 * Moves its GameObject to a world position; MapCameraManager moves it to a location before zooming
 * in.
 */
using UnityEngine;

namespace Survival.Map
{
    public class Dummy : MonoBehaviour
    {
        public void SetPosition(Vector3 position)
        {
            transform.position = position;
        }
    }
}
