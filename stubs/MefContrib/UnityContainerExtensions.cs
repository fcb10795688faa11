// Stand-in for MefContrib's Unity integration, written from this project's callers: the exports
// of a MEF catalog become named registrations of the Unity container, built by MEF itself.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.Linq;
using Unity;

namespace MefContrib.Integration.Unity
{
    public static class UnityContainerExtensions
    {
        /// <summary>
        /// Registers every export of the catalog under its contract type, named after the exporting
        /// part, so that ResolveAll of the contract finds them. Each resolve composes a new part.
        /// </summary>
        public static IUnityContainer RegisterCatalog(this IUnityContainer unityContainer, ComposablePartCatalog catalog)
        {
            var composition = new CompositionContainer(catalog);
            foreach (var part in catalog.Parts)
            {
                var partType = ReflectionModelServices.GetPartType(part).Value;
                foreach (var export in part.ExportDefinitions)
                {
                    object identity;
                    if (!export.Metadata.TryGetValue(CompositionConstants.ExportTypeIdentityMetadataName, out identity))
                        continue;
                    var contractType = ContractTypes(partType)
                        .FirstOrDefault(t => AttributedModelServices.GetTypeIdentity(t) == (string)identity);
                    if (contractType == null)
                        continue;
                    var definition = part;
                    var exportDefinition = export;
                    unityContainer.RegisterFactory(contractType, partType.FullName, (c, t, n) =>
                    {
                        var composed = definition.CreatePart();
                        var batch = new CompositionBatch();
                        batch.AddPart(composed);
                        composition.Compose(batch);
                        return composed.GetExportedValue(exportDefinition);
                    });
                }
            }
            return unityContainer;
        }

        private static IEnumerable<Type> ContractTypes(Type partType)
        {
            for (var type = partType; type != null; type = type.BaseType)
                yield return type;
            foreach (var contract in partType.GetInterfaces())
                yield return contract;
        }
    }
}
