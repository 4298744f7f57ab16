// Stand-in of the shop's domain types: only the members that the plugin and the stand-in services use.
using System.Collections.Generic;

namespace Nop.Core.Domain.Catalog
{
    /// <summary>
    /// Catalog settings
    /// </summary>
    public class CatalogSettings
    {
        /// <summary>
        /// Gets or sets a value indicating whether product comparison is enabled
        /// </summary>
        public bool CompareProductsEnabled { get; set; } = true;
    }

    /// <summary>
    /// Represents a product
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Gets or sets the product identifier
        /// </summary>
        public int Id { get; set; }
    }
}

namespace Nop.Core.Domain.Cms
{
    /// <summary>
    /// Widget settings
    /// </summary>
    public class WidgetSettings
    {
        /// <summary>
        /// Gets or sets the system names of the active widgets
        /// </summary>
        public List<string> ActiveWidgetSystemNames { get; set; } = new List<string>();
    }
}
