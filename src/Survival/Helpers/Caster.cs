/*
 * Returns a component of type T from whatever lies under the centre of the main camera's screen.
 * It returns null on a miss or when the hit collider has no such component. SphereCast first tries
 * a sphere of radius 0.5 over half the distance and then falls back to a full-length ray, while
 * Cast uses the ray alone. The camera is captured once, when the Caster is built.
 */
using UnityEngine;

namespace Survival.Helpers
{
    public class Caster
    {
        readonly Camera _camera;

        Vector3 _screenCenter = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0);

        public Caster()
        {
            _camera = Camera.main;
        }

        public T SphereCast<T>(float distance, LayerMask mask) where T : UnityEngine.Object
        {
            var ray = _camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
            if (Physics.SphereCast(ray, 0.5f, out RaycastHit hit, distance * 0.5f, mask) || Physics.Raycast(ray, out hit, distance, mask))
                return hit.collider.GetComponent<T>();

            return null;
        }
        public T Cast<T>(float distance, LayerMask mask) where T : UnityEngine.Object
        {
            var ray = _camera.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
            if (Physics.Raycast(ray, out RaycastHit hit, distance, mask))
                return hit.collider.GetComponent<T>();

            return null;
        }
    }
}
