/*
 * Joins every registered ILayoutVisibilityResolver, naming each hidden tab and property once.
 */
using EPiServer.Core;
using EPiServer.ServiceLocation;
using System.Collections.Generic;
using System.Linq;

namespace Alloy.HideTabs.LayoutVisibilityResolver
{
    /// <summary>
    /// Registered only under its own type, so it is not among the ILayoutVisibilityResolver
    /// instances injected into it.
    /// </summary>
    [ServiceConfiguration(typeof(CompositeLayoutResolver))]
    public class CompositeLayoutResolver : ILayoutVisibilityResolver
    {
        private readonly IEnumerable<ILayoutVisibilityResolver> _resolvers;

        public CompositeLayoutResolver(IEnumerable<ILayoutVisibilityResolver> resolvers)
        {
            _resolvers = resolvers;
        }

        public IEnumerable<string> GetHiddenTabs(IContent content)
        {
            // Results stay lazy, and Distinct keeps first occurrences, so two resolvers that both
            // hide "SEO" give it once.
            return _resolvers.SelectMany(x => x.GetHiddenTabs(content)).Distinct();
        }

        public IEnumerable<string> GetHiddenProperties(IContent content)
        {
            // Property names are joined the same way.
            return _resolvers.SelectMany(x => x.GetHiddenProperties(content)).Distinct();
        }
    }
}
