/*
 * Subclasses the Shiny startup base with an empty constructor and no configuration.
 */
using Microsoft.Extensions.DependencyInjection;
using Shiny;

namespace ZalriVo.DeviceCheck
{
    public class ShinyAppStartUp : ShinyStartup
    {
        public ShinyAppStartUp()
        {
        }
    }
}
