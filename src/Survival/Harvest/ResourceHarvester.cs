/*
 * Marks tagged resource objects near the character, lets the player tap one to walk to it, and
 * picks it up when the walk ends. A search repeats every _frequence seconds. It adds a marker for
 * each tagged object between _minDistanse and _maxDistanse, updates the animator state of marked
 * ones, and drops those that leave range. _availableResources and _markers are parallel lists: the
 * marker at an index belongs to the resource at the same index, so every add and remove must touch
 * both. A tap that hits a tagged object moves the character and stores _target, and the
 * movement-finish signal then calls NearResource to take it.
 */
using TMPro;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Survival.Components;
using Zenject;
using Survival.Signals;
using DG.Tweening;
using Things.Models;
using Survival.Controllers;

namespace Survival.Harvest
{
    [RequireComponent(typeof(CharacterController))]
    public class ResourceHarvester : MonoBehaviour
    {
        [SerializeField] string _resourceTag;
        [SerializeField] float _maxDistanse;
        [SerializeField] float _minDistanse;
        [SerializeField] float _frequence;
        [SerializeField] GameObject _markPrefab;
        [SerializeField] GameObject _target;

        /// <summary>
        /// _koefSize, _koefDown and _koefMagik tune the distance-based scale and height that
        /// LateUpdate gives each marker's first child.
        /// </summary>
        [SerializeField] float _koefSize = 17;
        [SerializeField] float _koefDown = 4.41f;
        [SerializeField] float _koefMagik = 4.13f;


        [Inject] readonly MovementController _movementController;
        [Inject] readonly MovementFinish _onMovementFinish;
        [Inject] readonly DoPickup _doPickup;
        [Inject] readonly Items _items;
        [Inject] readonly ResourseMarkerFabric _resourseMarkerFabric;


        List<GameObject> _availableResources = new List<GameObject>();
        List<ResourceMarker> _markers = new List<ResourceMarker>();

        public void Start()
        {
            // NearResource runs on every movement finish, whether or not a resource tap started
            // that walk, and acts on whatever _target holds at that moment.
            _onMovementFinish.Listen(NearResource);
            // InvokeRepeating finds the method by its name string, so renaming SearchResource
            // stops the search; the first run happens at once, with no delay.
            InvokeRepeating("SearchResource", 0f, _frequence);
        }
        private void Update()
        {
            // Each touch that begins this frame tries a take, and so does a left mouse release, so
            // touch and mouse input both go through TakeResource.
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                    TakeResource(touch.position);
            }
            if (Input.GetMouseButtonUp(0))
                TakeResource(Input.mousePosition);

        }

        private void LateUpdate()
        {
            foreach (var marker in _markers)
            {
                // Child 0 of each marker is the part that gets scaled and lowered, while the
                // marker's own transform stays at its anchor above the resource.
                var t = marker.transform.GetChild(0);
                var distance = Vector3.Distance(transform.position, marker.transform.position);
                // Example: at distance 17 the scale is 1, and the child sits 4.41 - 17 / 4.13 ≈
                // 0.29 units below the anchor; farther markers grow and rise.
                var size = distance / _koefSize;
                t.localScale = Vector3.one * size;
                t.position = marker.transform.position - Vector3.up * (_koefDown - (distance / _koefMagik));
            }
        }

        /// <summary>
        /// Runs when movement finishes. It looks up the marker by the target's index; a target
        /// that isn't marked, such as one closer than _minDistanse, is picked up without "Take".
        /// </summary>
        private void NearResource()
        {
            var id = _availableResources.IndexOf(_target);
            if (id >= 0)
                _markers[id].SetTrigger("Take");
            StartCoroutine(Pickup(_target));
        }
        IEnumerator Pickup(GameObject target)
        {
            // SearchResource can still run during this wait and change the marker's state or
            // unmark the target by range.
            yield return new WaitForSeconds(0.2f);
            _doPickup.Fire(target.GetComponent<PickableComponent>());
            // UnMarkResource returns early for an unmarked target, so targets that were never
            // marked are still picked up without error.
            UnMarkResource(target);
            // A tap during the wait may have set a new target, which stays.
            if (_target == target)
                _target = null;
        }


        private void TakeResource(Vector2 position)
        {
            // The ray starts at the camera and is _maxDistanse + 1 long with no layer mask, so the
            // first collider hit decides and any non-resource collider in front blocks the tap.
            Ray ray = Camera.main.ScreenPointToRay(position);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, _maxDistanse + 1))
            {
                var go = hit.transform.gameObject;

                // A tagged hit need not be marked, so tapping a resource outside the marker range
                // still starts a walk.
                if (go.tag.Equals(_resourceTag))
                {
                    _movementController.MoveTo(go.transform.position);
                    // Each new tap overwrites _target, so only the last tapped resource is taken
                    // when the walk finishes.
                    _target = go;
                }
            }
        }


        private void SearchResource()
        {
            // FindGameObjectsWithTag returns the active tagged objects at the moment of each run.
            var resources = GameObject.FindGameObjectsWithTag(_resourceTag);

            foreach (var resource in resources)
            {
                var distance = Vector3.Distance(transform.position, resource.transform.position);
                if (!_availableResources.Contains(resource))
                {
                    // Both bounds are strict. Example: with min 2 and max 10, an unmarked resource
                    // at 5 is marked, while one at 1, 2 or 12 is skipped.
                    if (distance < _maxDistanse && distance > _minDistanse)
                        MarkResource(resource);
                    // The continue keeps a resource marked in this pass from also getting a state
                    // in the same pass.
                    continue;
                }
                var id = _availableResources.IndexOf(resource);
                // For marked resources: beyond _maxDistanse they get state 6 and are unmarked,
                // closer than _minDistanse they get 1, and anything else, including the exact
                // bounds, gets 2.
                if (distance > _maxDistanse)
                {

                    _markers[id].SetState(6);
                    UnMarkResource(resource);
                }
                else if (distance < _minDistanse)
                    _markers[id].SetState(1);
                else
                    _markers[id].SetState(2);

            }
        }



        private void MarkResource(GameObject resource)
        {
            // The icon comes from the item record looked up by the resource's PickableComponent
            // Uid. The marker is created before either list changes, so a failure here adds
            // nothing.
            var marker = _resourseMarkerFabric.Create(_markPrefab, resource.transform, _items.Get(resource.GetComponent<PickableComponent>().Uid).Icon);
            _availableResources.Add(resource);
            _markers.Add(marker);
        }
        private void UnMarkResource(GameObject resource)
        {
            var id = _availableResources.IndexOf(resource);
            if (id < 0)
                return;
            _availableResources.RemoveAt(id);
            // Both RemoveAt calls use the same index, which keeps the lists aligned. The marker
            // stays visible for one more second, but LateUpdate no longer adjusts it.
            Destroy(_markers[id].gameObject, 1);
            _markers.RemoveAt(id);
        }
    }
}
