/*
 * Binds the Game scene's services as singles: the scene's MovementController instance, the three
 * harvest signals, the item database, the marker factory under its interfaces too, the caster, and
 * a PlayerManager with its StackContainer.
 */
using Survival.Containers.Controllers;
using Survival.Controllers;
using Survival.Harvest;
using Survival.Helpers;
using Survival.Signals;
using Things.Models;
using UnityEngine;
using Zenject;

namespace Survival.Installers;

/// <summary>
/// Binds what the Game scene's harvest uses.
/// </summary>
public class GameInstaller : MonoInstaller
{
    [SerializeField] MovementController _movementController;

    public override void InstallBindings()
    {
        Container.Bind<MovementController>().FromInstance(_movementController);
        Container.Bind<MovementFinish>().AsSingle();
        Container.Bind<DoPickup>().AsSingle();
        Container.Bind<CanPickup>().AsSingle();
        Container.Bind<Items>().AsSingle();
        Container.BindInterfacesAndSelfTo<ResourseMarkerFabric>().AsSingle();
        Container.Bind<Caster>().AsSingle();
        // This is a new PlayerManager in this scene's container, so it reads player.json again
        // when created.
        Container.Bind<PlayerManager>().AsSingle();
        Container.Bind<StackContainer>().AsSingle();
    }
}
