/*
 * Resolves locations from the DI container by id and keeps every one it creates in a list.
 * GetLocations returns that same list, so callers also see later additions.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

using Object = UnityEngine.Object;


namespace Survival.Map
{
    public class LocationFactory
    {
        readonly DiContainer _container;
        readonly List<ILocation> _locations = new List<ILocation>();

        [Inject]

        public LocationFactory(DiContainer container)
        {
            _container = container;
        }

        public List<ILocation> GetLocations()
        {
            return _locations;
        }

        public ILocation Create(string uid)
        {
            // Each call resolves again and appends, so creating the same uid twice puts it in the
            // list twice.
            var loc = _container.ResolveId<ILocation>(uid);
            _locations.Add(loc);

            return loc;
        }
    }
}
