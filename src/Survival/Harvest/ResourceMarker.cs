/*
 * A marker shown over a resource. It turns to match the camera's horizontal facing, shows the item
 * icon, and drives its Animator through a trigger, an integer State and a Neon flag. Neon follows
 * the CanPickup signal and is on only when the announced component sits on this marker's parent.
 * ResourseMarkerFabric instantiates the prefab through the DI container, so injected fields such
 * as _canPickup are filled. It then places the marker above the given transform and parents it
 * there.
 */
using UnityEngine;
using Zenject;
using Survival.Components;
using Survival.Signals;
using Acme.Gui.Interfaces;
using Survival.Controllers;
using Other.UISupport;

namespace Survival.Harvest
{
    [RequireComponent(typeof(Animator))]
    public class ResourceMarker : MonoBehaviour
    {
        Transform _cameraTransform;
        Animator _animator;

        [SerializeField] GameObject _icon;
        [SerializeField] GameObject _neon;
        [SerializeField] GameObject _hand;


        [Inject] readonly CanPickup _canPickup;

        private void Start()
        {
            // The camera is found by its tag once, in Start; LateUpdate reads that transform on
            // every frame after.
            _cameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
            _animator = GetComponent<Animator>();

            _canPickup.Listen(NeonChange);
        }

        /// <summary>
        /// A null component clears Neon. Otherwise Neon turns on only when the component's object
        /// is this marker's parent, which the factory sets.
        /// </summary>
        void NeonChange(PickableComponent component)
        {
            if (_animator != null)
                _animator.SetBool("Neon", component != null && component.gameObject == transform.parent.gameObject);
        }


        private void LateUpdate()
        {
            // Only the camera's x and z are copied and the marker keeps its own forward y, so it
            // turns mainly around the vertical axis.
            transform.forward = new Vector3(_cameraTransform.forward.x, transform.forward.y, _cameraTransform.forward.z);
        }
        private void OnDestroy()
        {
            _canPickup.Unlisten(NeonChange);
        }

        public void SetIcon(string icon)
        {
            var ir = _icon.GetComponent<SpriteRenderer>();
            ir.sprite = UISupport.GetSprite(icon);
            // The size is reset to one unit after assigning the sprite, and Sliced draws at that
            // size (Simple ignores it), so every icon renders at the same size.
            ir.drawMode = SpriteDrawMode.Sliced;
            ir.size = Vector2.one;
        }
        public void PlayState(string state)
        {
            _animator.Play(state);
        }
        public void SetTrigger(string trigger)
        {
            _animator.SetTrigger(trigger);
        }
        public void SetState(int state)
        {
            _animator.SetInteger("State", state);
        }

    }

    public class ResourseMarkerFabric : IInitializable
    {
        private readonly DiContainer _di;

        public ResourseMarkerFabric(DiContainer di)
        {
            _di = di;
        }

        public void Initialize()
        {
            
        }

        /// <summary>
        /// The marker is placed 4.5 units above the parent's position before parenting, and
        /// assigning transform.parent keeps that world position.
        /// </summary>
        public ResourceMarker Create(GameObject prefab, Transform parrent, string icon)
        {
            // InstantiatePrefab injects the prefab's components, which fills _canPickup before the
            // marker's Start subscribes.
            var go = _di.InstantiatePrefab(prefab);

            go.transform.position = parrent.position + Vector3.up * 4.5f;
            go.transform.parent = parrent;

            var marker = go.GetComponent<ResourceMarker>();
            // SetIcon reads a SpriteRenderer from _icon, so the prefab must have one on that
            // object.
            marker.SetIcon(icon);

            return marker;
        }
    }
}
