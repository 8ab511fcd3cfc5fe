using System.Collections.Generic;
using IBM.Data.Tools.Extension.Common;

namespace IBM.Data.Tools.Provider.Common
{
    /// <summary>
    /// The features a provider or a connection signs up for, each with how far it is supported.
    /// The last SetFeature for a feature wins.
    /// </summary>
    public class VSFeatureList : Dictionary<ProviderFeature, SupportEnum>
    {
        public void SetFeature(ProviderFeature feature, SupportEnum support)
        {
            this[feature] = support;
        }
    }
}
