/*
 * Each Update moves the CharacterController toward the target by speed times frame time, never
 * past it. Once the distance is within _stopDistance, it stops and fires MovementFinish. A new
 * MoveTo simply replaces the target.
 */
using Survival.Signals;
using UnityEngine;
using Zenject;

namespace Survival.Controllers;

/// <summary>
/// Walks the player toward a point each frame and fires MovementFinish once within the stop
/// distance.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class MovementController : MonoBehaviour
{
    [SerializeField] float _speed = 5;
    [SerializeField] float _stopDistance = 1;

    [Inject] readonly MovementFinish _movementFinish;

    bool _moving;
    Vector3 _target;

    public void MoveTo(Vector3 point)
    {
        _target = point;
        _moving = true;
    }

    private void Update()
    {
        if (!_moving)
            return;

        var distance = Vector3.Distance(transform.position, _target);
        // This check runs before any step, so a target already within 1 unit fires MovementFinish
        // on the next frame without moving.
        if (distance <= _stopDistance)
        {
            _moving = false;
            _movementFinish.Fire();
            return;
        }
        // At speed 5 and 0.02 s a frame the step is 0.1; Min keeps the last step from
        // overshooting.
        var step = Mathf.Min(_speed * Time.deltaTime, distance);
        GetComponent<CharacterController>().Move((_target - transform.position).normalized * step);
    }
}
