/*
 * Changes how the Unity adapter lists all instances of a service: the default resolution of the
 * type comes first, if it succeeds, followed by whatever the base adapter returns.
 */
using System.Collections.Generic;
using Caliburn.Unity;
using Unity;

namespace WpfRcp.Helpers.Caliburn
{
    public class ExtendedUnityAdapter : UnityAdapter
    {
        public ExtendedUnityAdapter(IUnityContainer container) : base(container)
        {            
        }

        protected override IEnumerable<object> DoGetAllInstances(System.Type serviceType)
        {
            object instance = null;
            // Any exception from resolving is swallowed, so an unresolvable type just adds nothing
            // to the sequence.
            try
            {
                instance = GetInstance(serviceType);
            }
            catch {}

            if (instance != null)
                yield return instance;

            foreach (object registeredInstance in base.DoGetAllInstances(serviceType))
            {
                yield return registeredInstance;
            }
        }
    }
}
