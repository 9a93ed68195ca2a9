using System.Collections.Generic;
using TigerSwLoadUtils.Objects;

namespace TigerSwLoadUtils.Engine
{
    /// <summary>
    /// LoadSwPackagesTaskParameters holds the parameters of a LoadSwPackages task
    /// </summary>
    public class LoadSwPackagesTaskParameters
    {
        /// <summary>
        /// Constructs the parameters from the product info file and the packages to load, in order
        /// </summary>
        public LoadSwPackagesTaskParameters(string productInfoLocation, List<Software> softwares)
        {
            ProductInfoLocation = productInfoLocation;
            Softwares = softwares;
        }

        /// <summary>
        /// ProductInfoLocation gets the path of the product info file passed to the loader with -prodinfo
        /// </summary>
        public string ProductInfoLocation { get; private set; }

        /// <summary>
        /// Softwares gets the packages to load
        /// </summary>
        public List<Software> Softwares { get; private set; }
    }
}
